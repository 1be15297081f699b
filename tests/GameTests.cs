/*
 * Plays the game's scripts through Scenes.Make and the stub engine: most tests load a scene by
 * build index, send engine messages by hand to the objects that Scenes keeps, and check positions,
 * scores, PlayerPrefs and the loaded scene. The constructor resets the shared statics that a test
 * may change, and parallel runs are turned off because all tests share them. Upload finishes the
 * whole sendScore coroutine within the call, so its effects can be checked on the very next line.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game's scripts, played through the start's scenes as the engine would play them.
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Input.touchCount = 0;
        Input.mouseButtonDown = Input.mouseButtonHeld = Input.spaceKeyDown = false;
        Time.deltaTime = 0.02f;
        Application.levelNames = Scenes.names;
        Application.makeLevel = Scenes.Make;
    }

    /// <summary>
    /// This takes the first match, which is the current level's collider only because Make clears
    /// the list before adding.
    /// </summary>
    static Collider2D Named(string name) => Scenes.colliders.Find(c => c.collider.name == name).collider;

    // Starts the upload coroutine as the scripts do.
    static void Upload(int score) => new GameObject("upload").AddComponent<MonoBehaviour>().StartCoroutine(sendScore.sendScoreToServer(score));

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        List<int> loaded = new List<int>();
        // Each requested build index is recorded instead of making objects, so no scene is built.
        Application.makeLevel = loaded.Add;
        GameObject buttons = new GameObject("buttons");
        buttons.AddComponent<play>();
        buttons.AddComponent<play1>();
        buttons.AddComponent<play2>();
        buttons.AddComponent<play3>();
        buttons.AddComponent<play4>();
        buttons.AddComponent<play5>();
        buttons.SendMessage("starter", 1);
        buttons.SendMessage("exit", 1);
        // The build indices appear in call order: starter goes to the six scripts in the order
        // they were added, then exit does the same, and each index loaded is appended.
        Assert.Equal(new[] { 2, 2, 3, 6, 7, 8, 0, 0, 0, 0, 0, 0 }, loaded);
    }

    [Theory]
    [InlineData(1, "rio")]
    [InlineData(2, "Agua")]
    [InlineData(3, "gruta")]
    public void LevelButtonShowsLoadingAndLoadsItsLevel(int level, string scene)
    {
        StringWriter log = new StringWriter();
        // All console output is captured from here on, so the last assertion proves that loading
        // the selector and clicking print nothing but that line.
        Console.SetOut(log);
        Application.LoadLevel(2);
        lvlSelectorAirBubbles selector = Scenes.selector;
        ParticleSystem[] particles = { selector.lvl1, selector.lvl2, selector.lvl3 };
        // The stub starts all of these true, so the selector scene's own load or Start code must
        // have switched them off.
        Assert.False(selector.loading.enabled || particles[0].enableEmission || particles[1].enableEmission || particles[2].enableEmission);

        selector.gameObject.SendMessage("btnGoToLevel" + level);
        Assert.True(selector.loading.enabled && particles[level - 1].enableEmission);
        // Here level % 3 checks a second level's particles: 1 maps to lvl2, 2 to lvl3 and 3 to
        // lvl1.
        Assert.False(particles[level % 3].enableEmission || selector.btnLvl1.enabled || selector.btnLvl2.enabled || selector.btnLvl3.enabled);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal("Loading complete", log.ToString().Trim());
    }

    [Fact]
    public void WeeklyCheckResetsTheHighScoreOnlyAfterTheWeekOfTheLastUpload()
    {
        Upload(50);
        PlayerPrefs.SetInt("HighScore", 50);
        Application.LoadLevel(2);
        Scenes.selector.gameObject.SendMessage("btnGoToLevel1");
        // The stored year and week match the current ones after Upload, so the check keeps 50.
        Assert.Equal(50, PlayerPrefs.GetInt("HighScore"));

        // GetWeekOfYear never gives 0, so the stored week now differs and the next check resets
        // the high score.
        PlayerPrefs.SetInt("WeekNumLastSub", 0);
        Application.LoadLevel(2);
        Scenes.selector.gameObject.SendMessage("btnGoToLevel1");
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void BubbleWaitsForATapThenFliesSwimsAndTilts()
    {
        Application.LoadLevel(3);
        movimento bubble = Scenes.bubble;
        bubble.gravity = new Vector3(0f, -10f, 0f);
        bubble.SwimVelocity = new Vector3(0f, 3f, 0f);
        bubble.forwardSpeed = 1f;
        // Round values make each step exact: x gains 1 × 0.1 = 0.1, and gravity changes the y
        // speed by −10 × 0.1 = −1.
        Time.deltaTime = 0.1f;
        Vector3 Step()
        {
            bubble.gameObject.SendMessage("Update");
            bubble.gameObject.SendMessage("FixedUpdate");
            Input.touchCount = 0;
            Input.spaceKeyDown = false;
            return bubble.transform.position;
        }
        void StepTo(float x, float y, float tilt)
        {
            Vector3 at = Step();
            Assert.Equal((x, y, tilt), (MathF.Round(at.x, 4), MathF.Round(at.y, 4), MathF.Round(bubble.transform.rotation.eulerAngles.z, 4)));
        }

        StepTo(0f, 7f, 0f);
        Assert.True(bubble.bckGroundTapToStart.enabled);
        Input.touchCount = 1;
        // The first tap starts the flight without a swim: the y speed becomes −1, so y drops by
        // 0.1, and the tilt turns toward a dive.
        StepTo(0.1f, 6.9f, -9f);
        Assert.False(bubble.bckGroundTapToStart.enabled);
        Input.spaceKeyDown = true;
        // Space swims: y rises by SwimVelocity × deltaTime = 3 × 0.1 = 0.3.
        StepTo(0.2f, 7.2f, 0f);
        // Gravity then cuts the rise to (3 − 1) × 0.1 = 0.2.
        StepTo(0.3f, 7.4f, 0f);

        for (int i = 0; i < 10; i++) Step();
        Vector3 from = bubble.transform.position, to = Step();
        // After a while of falling, each step covers 0.5, so the speed is held to 5 per second,
        // and the tilt stays near −45 degrees.
        Assert.Equal(0.5f, MathF.Round(MathF.Sqrt(MathF.Pow(to.x - from.x, 2) + MathF.Pow(to.y - from.y, 2)), 4));
        Assert.InRange(bubble.transform.rotation.eulerAngles.z, -45f, -44f);
    }

    // The bubble dies on either alga and on the ceiling.
    [Theory]
    [InlineData("alga")]
    [InlineData("alga1")]
    [InlineData("teto")]
    public void DeathSavesAndUploadsOnlyAScoreAboveTheHighScore(string obstacle)
    {
        foreach (int score in new[] { 20, 40 })
        {
            Application.LoadLevel(3);
            PlayerPrefs.SetInt("HighScore", 30);
            movimento.score = score;
            Collider2D other = Named(obstacle);
            Scenes.bubble.gameObject.SendMessage("OnTriggerEnter2D", other);
            other.gameObject.SendMessage("OnTriggerEnter2D", Scenes.bubble.GetComponent<Collider2D>());
            Assert.True(Scenes.bubble == null);
            // No key is set, so a score of 40 is saved as the high score and its upload is left
            // pending (NeedToSend 1); a score of 20 leaves the stored 30 and nothing pending.
            Assert.Equal(score == 40 ? (40, 1) : (30, 0), (PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("NeedToSend")));
        }
    }

    [Fact]
    public void GoldfishGivesTenForTheBubbleOnly()
    {
        Application.LoadLevel(3);
        Collider2D fish = Named("goldfish");
        fish.gameObject.SendMessage("OnTriggerEnter2D", Named("alga"));
        Assert.Equal(0, movimento.score);
        fish.gameObject.SendMessage("OnTriggerEnter2D", Scenes.bubble.GetComponent<Collider2D>());
        Assert.Equal(10, movimento.score);
        Assert.True(fish == null);
    }

    [Fact]
    public async Task UploadPostsTheScoreOfARegisteredPlayerOnly()
    {
        Assert.Equal(123, sendScore.IntParseFast("0123"));
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // Binding port 0 gets a free port from the system; the port is released so that the
        // listener can take it.
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // This routes every HttpClient request, and so the stub WWW's post, to the local listener,
        // whatever URL sendScore uses.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        HttpListener server = new HttpListener();
        server.Prefixes.Add($"http://+:{port}/");
        server.Start();
        Task<NameValueCollection> received = Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            context.Response.Close();
            return form;
        });

        // Without a KEY nothing reaches the listener, since its single request must carry key 123;
        // the score is only marked pending.
        Upload(30);
        Assert.Equal(1, PlayerPrefs.GetInt("NeedToSend"));
        PlayerPrefs.SetString("KEY", "0123");
        Application.LoadLevel(4);
        Upload(30);
        NameValueCollection sent = await received.WaitAsync(TimeSpan.FromSeconds(5));
        // Level 2 is the form's number for the scene Agua, which has build index 4; the key is
        // sent as the number 123, without its leading zero.
        Assert.Equal("123 30 2 738 1.0", string.Join(" ", sent["key"], sent["score"], sent["level"], sent["hash"], sent["version"]));
        Assert.NotEmpty(sent["deviceID"]);
        Assert.Equal(0, PlayerPrefs.GetInt("NeedToSend"));
        Assert.Equal(DateTime.Now.Year, PlayerPrefs.GetInt("YearLastSub"));
        Assert.NotEqual(0, PlayerPrefs.GetInt("WeekNumLastSub"));

        server.Close();
        Application.LoadLevel("checkConnectivity");
        Upload(30);
        // With the listener closed the post fails: the score stays pending and the game moves from
        // checkConnectivity to smenu.
        Assert.Equal(1, PlayerPrefs.GetInt("NeedToSend"));
        Assert.Equal("smenu", Application.loadedLevelName);
    }

    [Fact]
    public void RestartBringsTheLevelBackWithTheScoreAtZero()
    {
        Application.LoadLevel(4);
        UnityEngine.Object.Destroy(Scenes.bubble.gameObject);
        movimento.score = 10;
        // Restart reloads build index 4, which makes a new bubble, and sets the static score back
        // to 0.
        Scenes.restarter.gameObject.SendMessage("RestartLevel");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(0, movimento.score);
        Assert.False(Scenes.bubble == null);
    }

    [Fact]
    public void RandomizerPlacesOnlyTheAlgaeTaggedAlga()
    {
        Application.LoadLevel(5);
        Named("alga").transform.position = Named("alga1").transform.position = new Vector3(1f, 100f, 2f);
        new GameObject("randomizer").AddComponent<randomizer>().gameObject.SendMessage("Start");
        Vector3 alga = Named("alga").transform.position;
        // Only the height of the object tagged alga is picked, here within 5.8 to 8.15; its x and
        // z and the alga1 object are left as they were.
        Assert.InRange(alga.y, 5.8f, 8.15f);
        Assert.Equal((1f, 2f), (alga.x, alga.z));
        Assert.Equal(100f, Named("alga1").transform.position.y);
    }

    [Fact]
    public void TapPlaysTheSoundWhileTheYellowFishLives()
    {
        Application.LoadLevel(3);
        AudioSource audio = Scenes.bubble.GetComponent<AudioSource>();
        Input.mouseButtonDown = true;
        Scenes.bubble.gameObject.SendMessage("Update");
        Assert.True(audio.isPlaying);
        audio.isPlaying = false;
        // mouseButtonDown is still true, so the second Update is also a tap; only the goldfish's
        // loss keeps the sound from playing.
        UnityEngine.Object.Destroy(Scenes.bubble.GetComponent<sound>().yellowFish);
        Scenes.bubble.gameObject.SendMessage("Update");
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void NameFieldKeepsOnlyAsciiLettersAndDigits()
    {
        Application.LoadLevel(1);
        Scenes.nameField.text = "Zé Bolha_2!";
        Scenes.nameField.gameObject.SendMessage("onInputChange");
        Assert.Equal("ZBolha2", Scenes.nameField.text);
    }
}
