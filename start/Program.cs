// The start: does the engine's part for the scripts (see README.md)
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Reads one command per input line and prints the status after each, until input ends or a
    /// frame has asked to quit.
    /// </summary>
    public static void Main()
    {
        // Build has to come first: LoadScene only logs an error for a name that is not in
        // SceneManager.scenes.
        Build();
        SceneManager.LoadScene("Menu", LoadSceneMode.Single);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Build()
    {
        // Each entry runs after a Single load has destroyed the old objects; both levels share one
        // builder and differ only in the index handed to GameControl.
        SceneManager.scenes["Menu"] = () => new GameObject().AddComponent<LoadSceneScript>();
        SceneManager.scenes["Level1"] = () => Level(1);
        SceneManager.scenes["Level2"] = () => Level(2);
    }

    static GameObject Place(float x, float y, string tag = "Untagged")
    {
        GameObject g = new GameObject { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static void Level(int index)
    {
        PlayerControl player = Place(0, -3, "Player").AddComponent<PlayerControl>();
        player.playerSpeed = 0.1f;
        player.targetRange = 5;
        player.gameObject.AddComponent<CircleCollider2D>();
        // The camera is placed at x 0 like the player, so once parented its x stays equal to the
        // player's, because setting a position shifts every child by the same delta.
        Place(0, 0, "MainCamera").AddComponent<Camera>().transform.SetParent(player.transform);
        player.targeter = Place(0, -3);

        player.ballCount = Place(0, -3).AddComponent<BallCount>();
        player.ballCount.transform.SetParent(player.transform);
        player.ballCount.ballsRemaining = 3;
        player.ballCount.ballIndicators = Enumerable.Range(0, 5).Select(i => new GameObject()).ToArray();

        // The ball prefab, kept out of play as an asset is
        player.ball = Place(0, 0);
        // Inactive, so it and its collider child fail activeInHierarchy and are skipped by Start,
        // Update, physics and the status line.
        player.ball.SetActive(false);
        player.ball.AddComponent<BallAngle>();
        player.ball.AddComponent<Rigidbody2D>();
        GameObject ballCollider = Place(0, 0);
        ballCollider.transform.SetParent(player.ball.transform);
        ballCollider.AddComponent<BallBehavior>();
        ballCollider.AddComponent<CircleCollider2D>().radius = 0.25f;

        EnemyControl enemy = Place(-30, -2.25f, "Enemy").AddComponent<EnemyControl>();
        enemy.speed = 0.05f;
        enemy.speeds = new[] { 0.05f, 0.08f, 0.12f };
        enemy.player = player.transform;
        enemy.animator = enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<CircleCollider2D>();

        // The floor: the top of a wide circle, 2 below the ground
        Place(0, -1005, "DestroyBall").AddComponent<CircleCollider2D>().radius = 1000;

        // Three blocks share the player's ball counter; the one at -8 is the only occluded block
        // and the one at 4 the only one that gives a ball.
        foreach (float x in new[] { -8f, -4f, 4f })
        {
            Destructable block = Place(x, -1).AddComponent<Destructable>();
            block.gameObject.AddComponent<CircleCollider2D>();
            block.balls = player.ballCount;
            block.occluded = x == -8;
            block.giveBall = x == 4;
        }

        GameControl game = new GameObject().AddComponent<GameControl>();
        game.confirmButton = new GameObject();
        game.confirmButton.SetActive(false);
        game.gameOverObj = new GameObject();
        game.sceneIndex = index;
        game._bc = player.ballCount;
        game.sceneNames = new[] { "Menu", "Level1", "Level2", "Menu" };

        // Listed from right to left
        BackgroundControl backgrounds = new GameObject().AddComponent<BackgroundControl>();
        backgrounds.player = player.transform;
        backgrounds.thresholdDist = 10;
        // bgDist is whatever the freshly added component holds, so the three backgrounds start at
        // -bgDist, 0 and bgDist.
        backgrounds.backgrounds = new[] { -1, 0, 1 }.Select(i => Place(i * backgrounds.bgDist, 0).transform).ToArray();
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.ElementAtOrDefault(1) ?? "";
        // Both lookups give null when no such active object exists, which makes the commands that
        // need them do nothing.
        LoadSceneScript menu = Object.FindObjectsOfType<LoadSceneScript>().FirstOrDefault();
        GameControl game = Object.FindObjectsOfType<GameControl>().FirstOrDefault();
        switch (words.FirstOrDefault())
        {
            case "load": menu?.LoadSceneSingle(argument); break;
            case "add": menu?.LoadSceneAdditive(argument); break;
            // Comparing with true keeps a missing GameControl from throwing; a hidden button
            // ignores the command.
            case "confirm": if (game?.confirmButton.activeSelf == true) game.confirmSwitch(); break;
            case "gizmos": Engine.Broadcast("OnDrawGizmos"); break;
            // A number sets the mouse's pixel x; y 300 is half the 600-pixel screen, so it maps to
            // the camera's y. A pixel is 2 × 5 / 600 world units, so x 460, 60 pixels right of
            // centre, points one unit right of the camera.
            case string x when float.TryParse(x, out float mouseX):
                Input.mousePosition = new Vector3(mouseX, 300, 0);
                Input.escapeHeld = words.Contains("esc");
                // "400 click" runs one frame, since "click" does not parse as a count; esc stays
                // held for every frame of the command.
                int frames = int.TryParse(argument, out int n) ? n : 1;
                for (int i = 0; i < frames && !Application.quitRequested; i++)
                {
                    // Only the first frame sees the press, so one command gives at most one click
                    // however many frames it runs.
                    Input.leftButtonDown = i == 0 && words.Contains("click");
                    Engine.Frame();
                }
                break;
        }
        // An empty line gives a null first word, which matches no case, and still returns the
        // status.
        return Status();
    }

    static string Status()
    {
        string status = $"frame {Engine.frame} {string.Join("+", SceneManager.loaded)}";
        foreach (PlayerControl p in Object.FindObjectsOfType<PlayerControl>())
        {
            status += $" | player {p.transform.position.x:F2} target {p.targeter.transform.position.x:F2}"
                + $" | balls {p.ballCount.ballsRemaining} shown {p.ballCount.ballIndicators.Count(i => i.activeSelf)}";
        }
        foreach (BallAngle ball in Object.FindObjectsOfType<BallAngle>())
        {
            status += $" | ball {ball.transform.position}";
        }
        foreach (GameControl g in Object.FindObjectsOfType<GameControl>())
        {
            // The enemy and block fields are printed once per active GameControl, so the menu's
            // status omits them.
            EnemyControl e = Object.FindObjectsOfType<EnemyControl>().FirstOrDefault();
            status += e is null ? " | enemy gone" : $" | enemy {e.transform.position.x:F2} stage {e.stage} speed {e.speed:F2}";
            status += $" | blocks {Object.FindObjectsOfType<Destructable>().Length} | confirm {g.confirmButton.activeSelf} | game over {g.gameOverObj.activeSelf}";
        }
        foreach (BackgroundControl b in Object.FindObjectsOfType<BackgroundControl>())
        {
            status += " | backgrounds " + string.Join(" ", b.backgrounds.Select(t => t.position.x.ToString("F2")));
        }
        return status;
    }
}
