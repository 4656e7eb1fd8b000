/*
 * Assembles the game's objects in the stub engine and wires each script's GameObject fields to the
 * objects it works with. The objects are a camera with ScreenCapture, an inactive package template
 * handed to the pool, the launcher with its line renderers, the bucket trigger and the game
 * controller. Scripts only get Awake from the first FrameLoop.RunFrame, so every field set here is
 * in place before any script reads it. Every GUIText goes into texts in creation order, so Program
 * and the tests can watch them by object name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene
{
    public readonly List<GUIText> texts = new List<GUIText>();
    public ObjectPooler packagePool;
    public PackageLauncher packageLauncher;
    public Bucket bucket;
    public Game game;

    public static Scene Build()
    {
        var scene = new Scene();
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.orthographic = true;
        // With the default orthographicSize of 5 and an 800x600 screen, this camera sees x from
        // -20/3 to 20/3 and y from -5 to 5 around the origin.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.gameObject.AddComponent<ScreenCapture>();

        // The package object serves only as the pool's template.
        var package = new GameObject("Package");
        package.AddComponent<Package>();
        package.AddComponent<Rigidbody2D>().isKinematic = true;
        package.AddComponent<SpriteRenderer>().color = new Color(0.78f, 0.55f, 0.31f);
        package.AddComponent<Collider2D>();
        package.SetActive(false);
        var packagePool = new GameObject("Package Pool");
        scene.packagePool = packagePool.AddComponent<ObjectPooler>();
        scene.packagePool.pooledObject = package;

        var previousShotLine = new GameObject("Previous Shot Line");
        previousShotLine.AddComponent<LineRenderer>();
        var packageLauncher = new GameObject("Package Launcher");
        packageLauncher.AddComponent<LineRenderer>();
        scene.packageLauncher = packageLauncher.AddComponent<PackageLauncher>();
        scene.packageLauncher.packagePoolObject = packagePool;
        scene.packageLauncher.packageWeightTextObject = scene.AddText("Package Weight");
        scene.packageLauncher.previousShotLineObject = previousShotLine;

        var bucket = new GameObject("Bucket");
        // A 1x1 collider scaled 2 by 1 makes a trigger box from x -1 to 1 and y -4.5 to -3.5
        // around this position.
        bucket.transform.position = new Vector3(0f, -4f);
        bucket.transform.localScale = new Vector3(2f, 1f);
        bucket.AddComponent<Rigidbody2D>().isKinematic = true;
        // As a trigger, the bucket gets OnTriggerStay2D each physics step for every overlapping
        // collider that has a Rigidbody2D.
        bucket.AddComponent<Collider2D>().isTrigger = true;
        scene.bucket = bucket.AddComponent<Bucket>();
        scene.bucket.bucketScoreTextObject = scene.AddText("Bucket Score");

        var gameController = new GameObject("Game Controller");
        scene.game = gameController.AddComponent<Game>();
        scene.game.scoreTextObject = scene.AddText("Score");
        scene.game.timerTextObject = scene.AddText("Timer");
        scene.game.splashTextObject = scene.AddText("Splash");
        scene.game.packageLauncherObject = packageLauncher;
        scene.game.bucketObject = bucket;
        // The bucket and game controller refer to each other, so this link can only be made once
        // both exist.
        scene.bucket.gameControllerObject = gameController;
        return scene;
    }

    /// <summary>
    /// Returns the GameObject, not the GUIText, because the script fields take GameObjects; the
    /// component itself is kept in texts.
    /// </summary>
    GameObject AddText(string name)
    {
        var textObject = new GameObject(name);
        texts.Add(textObject.AddComponent<GUIText>());
        return textObject;
    }
}
