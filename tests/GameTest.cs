// The tests' start: each test begins a new game on the host's own scenes, with its own save
// folder, a fixed random seed and the cross-promotion server stand-in on a loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the game tests. The constructor resets the Engine and the game's static state, and
/// Dispose removes the log handler and resets the Engine again. xUnit builds a new instance for
/// each test, and the assembly attribute keeps tests from running in parallel, because all of this
/// state is static.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A static initialiser runs once per process, so every test shares one promotion server on one
	/// loopback port.
	/// </summary>
	static readonly string promoServer = "http://127.0.0.1:" + StartPromoServer(FreePort());
	/// <summary>
	/// This is read before any test runs, so each constructor can put GameManager.numLevel back to
	/// its starting value.
	/// </summary>
	static readonly int numLevel = GameManager.numLevel;
	/// <summary>
	/// Holds each message logged during this test, in order, as OnLog receives it.
	/// </summary>
	protected readonly List<string> logs = new List<string>();

	protected GameTest()
	{
		Engine.Reset();
		// Each test gets a new, empty folder. PlayerPrefs reloads its values whenever this path
		// changes, so no saved value carries over from one test to the next.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.platform = RuntimePlatform.Android;
		// Dispose removes this handler. Without that, the handlers of finished tests would keep
		// receiving log messages.
		Application.logMessageReceived += OnLog;
		AndroidJavaObject.installedPackages.Clear();
		GameManager.dataSave = null;
		GameManager.numLevel = numLevel;
		GameManager.gameMode = GameManager.GameModeType.CLASSIC;
		GameManager.curretnLevel = 1;
		GameManager.firstShowCrossPromotion = false;
		GameManager.showWatchVideoTimer = 0;
		GameManager.isShowWatchVideo = true;
		// A fixed seed makes the random values, and so each test's run, repeatable.
		UnityEngine.Random.InitState(1);
		Scenes.promoServer = promoServer;
		Engine.sceneBuilder = Scenes.Build;
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		Engine.Reset();
	}

	void OnLog(string condition, string stackTrace, LogType type)
	{
		logs.Add(condition);
		// Logging an exception anywhere makes Assert.True throw. The failure text is the message
		// followed by its stack trace.
		Assert.True(type != LogType.Exception, condition + stackTrace);
	}

	protected static int FreePort()
	{
		// Port 0 makes the operating system pick a free loopback port. The listener is stopped so
		// the server can bind that port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	protected static int StartPromoServer(int port)
	{
		PromoServer.Start(port);
		return port;
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// Runs the commands in the given order and joins their outputs into one string.
	/// </summary>
	protected static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
		{
			output += Commands.Run(command);
		}
		return output;
	}

	/// <summary>
	/// done is checked before each frame, so no frame runs if it is already true. After at most
	/// maxFrames calls to Engine.Step, the assert fails if done is still false.
	/// </summary>
	protected static void Until(Func<bool> done, int maxFrames = 3000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			Engine.Step();
		}
		Assert.True(done());
	}

	// Starts the game as a player does, at scn_loading, and waits for the home screen.
	protected static void StartGame()
	{
		SceneManager.LoadScene("scn_loading");
		Until(() => Scene == "scn_home");
	}

	protected static GameplayControl StartLevel(int level)
	{
		StartGame();
		return PlayLevel(level);
	}

	protected static GameplayControl PlayLevel(int level)
	{
		GameManager.curretnLevel = level;
		SceneManager.LoadScene("scn_play");
		Run("wait 1");
		return GameplayControl.instance;
	}

	// Shoots the bullet, given that type, straight up from x.
	protected static void Shoot(BallSpriteDefine.BallSpriteType type, float x)
	{
		Until(() => GameplayControl.instance.currentBulletBall.isActiveAndEnabled);
		BulletBall bullet = GameplayControl.instance.currentBulletBall;
		bullet.type = type;
		// The bullet sits at (x, -3.5) and the press is at (x, 0), straight above it, so the shot
		// goes straight up.
		bullet.transform.position = new Vector3(x, -3.5f, 0);
		Run("press " + x + " 0", "release", "wait 1.5");
	}

	/// <summary>
	/// Returns the first ball in listAllBalls within 0.05 of (x, y), or null; null slots are
	/// skipped. For example, a ball at (0.52, 1) is found by BallAt(0.5, 1), since it is 0.02 away.
	/// </summary>
	protected static Ball BallAt(float x, float y)
	{
		foreach (List<Ball> row in GameplayControl.instance.listAllBalls)
		{
			foreach (Ball ball in row)
			{
				if (ball != null && Vector3.Distance(ball.transform.position, new Vector3(x, y, 0)) < 0.05f)
				{
					return ball;
				}
			}
		}
		return null;
	}
}
