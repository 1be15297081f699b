using UnityEngine;
using System;
using System.Globalization;

// The weekly check: when the week of the last upload is over, the high score goes back to 0
//      so the first score of the new week counts and is uploaded.
public class checkWeeks {

    public void checkWeekDate()
    {
        // the week is worked out the same way as in sendScore.
        CultureInfo currentCulture = new CultureInfo("en-US");
        Calendar calendar = currentCulture.Calendar;
        CalendarWeekRule weekRule = currentCulture.DateTimeFormat.CalendarWeekRule;
        DayOfWeek firstDayOfWeek = currentCulture.DateTimeFormat.FirstDayOfWeek;

        int year = DateTime.Now.Year;
        int week = calendar.GetWeekOfYear(DateTime.Now, weekRule, firstDayOfWeek);

        if (year != PlayerPrefs.GetInt("YearLastSub") || week != PlayerPrefs.GetInt("WeekNumLastSub"))
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
    }
}
