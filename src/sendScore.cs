/*
 * Posts a player's score to a ranking server from a coroutine and records in PlayerPrefs whether a
 * resend is pending, plus the year and week of the attempt. A stored key decides the path: with
 * one, the score, mapped level, a key-derived hash, version and device ID are posted; without one,
 * only the pending flag and date are saved. Two static fields hold scores set by the constructor
 * and read through static getters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;


public class sendScore : MonoBehaviour
{
			/// <summary>
			/// Static, so every instance shares these values and they can be read without an
			/// instance.
			/// </summary>
			static int currentScore;
			static int highscore;

			//counstrutor da função
			public sendScore (int currentScore1, int highscore1)
			{
						currentScore = currentScore1;
						highscore = highscore1;
			}


			public static int getCurrentScore ()
			{
						return currentScore;
			}

			public static int getHighscore()
			{
						return highscore;
			}
	
			// Send high score to the ranking server

			public static IEnumerator sendScoreToServer (int currentScore)
			{
						string url = "http://scores.example/highscore"; 

						WWWForm form = new WWWForm ();

						string key = PlayerPrefs.GetString ("KEY");
						string PlayerVersion = "1.0";
				
						// Scene build indices 3, 4 and 5 become levels 1, 2 and 3; any other
						// scene, such as index 2, sends level 0.
						int levelReg = Application.loadedLevel;
						 switch(levelReg)
            {
                case 3:
                    levelReg = 1;
                    break;
                case 4:
                    levelReg = 2;
                    break;
                case 5:
                    levelReg = 3;
                    break;
                default:
                    levelReg = 0;
                    System.Console.WriteLine("nivel x");
                    break;
            }




						// A non-empty stored key marks a registered player; int.Parse below throws
						// if the key is not an integer.
						if (string.Compare (key, string.Empty) != 0) {
								// Convert key from string to int 
								int keyToNumber = int.Parse (key);

								// Integer division truncates: key 12 and score 10 give 120 / 5 =
								// 24.
								int hash = keyToNumber * currentScore / 5;

								string deviceID = SystemInfo.deviceUniqueIdentifier;

								Debug.Log ("SENDHIGHSCORE: " + currentScore + 
										" Versao: " + PlayerVersion +
										" level: " + levelReg +
										" deviceID: " + deviceID 
										);


								// GET NUMERO DA SEMANA E O DIA E O DIA DA SEMANA PARDRAO 
								CultureInfo currentCulture = new CultureInfo("en-US");
								Calendar calendar = currentCulture.Calendar;
								CalendarWeekRule weekRule = currentCulture.DateTimeFormat.CalendarWeekRule;
								DayOfWeek firstDayOfWeek = currentCulture.DateTimeFormat.FirstDayOfWeek;

								Debug.Log ("Numero semana: " + calendar.GetWeekOfYear(DateTime.Now, weekRule, firstDayOfWeek) +
				           			 ", dateTime now: " + DateTime.Now.ToString("yyyyMMdd",CultureInfo.GetCultureInfo("pt-PT")));

		



								
								form.AddField ("key", keyToNumber);
								form.AddField ("score", currentScore);
								form.AddField ("level", levelReg);
								form.AddField ("hash", hash);
								form.AddField ("version", PlayerVersion);
								form.AddField ("deviceID", deviceID);
		
		
								WWW www = new WWW (url, form);
				
								// Suspends until the request finishes, so this method must run
								// through StartCoroutine.
								yield return www;
				
								if (www.error != null) {
										Debug.Log ("ERRO");
										// A value of 1 marks the score as still needing to be
										// sent; success resets it to 0.
										PlayerPrefs.SetInt ("NeedToSend", 1);
								} else {
										Debug.Log ("ServerREsponse: " + www.text);
										PlayerPrefs.SetInt ("NeedToSend", 0);
								}

								// Year and week are saved whatever the request's outcome, the week
								// counted with the en-US week rule and first day.
								PlayerPrefs.SetInt ("YearLastSub", int.Parse (DateTime.Now.ToString ("yyyy", CultureInfo.GetCultureInfo ("pt-PT"))));
								PlayerPrefs.SetInt ("WeekNumLastSub", calendar.GetWeekOfYear (DateTime.Now, weekRule, firstDayOfWeek)); 
								// Only in the checkConnectivity scene does the game move on: to
								// register if no key is stored, otherwise to smenu.
								if (Application.loadedLevelName == "checkConnectivity") {
										if (PlayerPrefs.GetString ("KEY").Length < 1) {
			
												Application.LoadLevel ("register");
										} else {
												Application.LoadLevel ("smenu");
										}
								}

						} else {
								print ("User not registed.");
				
								CultureInfo currentCulture = new CultureInfo("en-US");
								Calendar calendar = currentCulture.Calendar;
								CalendarWeekRule weekRule = currentCulture.DateTimeFormat.CalendarWeekRule;
								DayOfWeek firstDayOfWeek = currentCulture.DateTimeFormat.FirstDayOfWeek;

								// Without a key nothing is posted; the score is only marked as
								// pending.
								PlayerPrefs.SetInt ("NeedToSend", 1);
				
								PlayerPrefs.SetInt ("YearLastSub", int.Parse (DateTime.Now.ToString ("yyyy", CultureInfo.GetCultureInfo ("pt-PT"))));
								PlayerPrefs.SetInt ("WeekNumLastSub", calendar.GetWeekOfYear (DateTime.Now, weekRule, firstDayOfWeek)); 
						}
			}




			// Convert string to number
			//   - Used to transform the key
			public static int IntParseFast (string value)
			{
					
			int result = 0;
			// Each later character adds one digit, its code minus that of '0': "0123" gives 1, 12,
			// then 123; strings of length 0 or 1 give 0.
			for (int i=1 ; i < value.Length ; i++)//Starts with 1 because my first number is always 0
			{
				char letter = value[i];
				result = 10*result + (letter- 48);
			}	
			return result;
			}


			/// <summary>
			/// Yields a single pause and then ends, with no other effect.
			/// </summary>
			public static IEnumerator DoTheDance ()
			{
						// wait for 10 sec
						yield return new WaitForSeconds (10);
			}

}
