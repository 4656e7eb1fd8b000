/*
 * Spawns pooled packages below the launcher with random size and mass and pulls each into place.
 * The first Fire1 press starts a per-frame growing charge, drawn as a line. The second press fires
 * the package along launchAngle and loads the next one. A second line keeps the last shot's
 * charge, and Reset collapses both lines and deactivates every package.
 */
using UnityEngine;
using System.Collections;

public class PackageLauncher : MonoBehaviour
{
    #region Private Variables
    ObjectPooler packagePool;
    GUIText packageWeightText;
    LineRenderer shotLine;
    LineRenderer previousShotLine;
    bool loaded;
    bool launchInitiated;
    float previousMass;
    Vector2 launchAngle;
    float launchForce;
    GameObject currentPackage;
    #endregion // Private Fields

    #region Public Variables
    public GameObject packagePoolObject;
    public GameObject packageWeightTextObject;
    public GameObject previousShotLineObject;
    #endregion // Public Fields

    void Awake()
    {
        packagePool = packagePoolObject.GetComponent<ObjectPooler>();
        packageWeightText = packageWeightTextObject.GetComponent<GUIText>();
        shotLine = GetComponent<LineRenderer>();
        shotLine.SetWidth(0.2f, 0f);
        // A copy is fetched only to read its sprite colour; it is not activated, so it stays free
        // in the pool.
        Color packageColour = packagePool.GetPooledObject().GetComponent<SpriteRenderer>().color;
        shotLine.SetColors(packageColour, packageColour);
        previousShotLine = previousShotLineObject.GetComponent<LineRenderer>();
        previousShotLine.SetWidth(0.2f, 0f);
        Color previousShotColour = new Color(0.43359375f, 0.46484375f, 0.5078125f);
        previousShotLine.SetColors(previousShotColour, previousShotColour);
        launchAngle = new Vector2(1f, 1.5f);
        // Viewport (0, 0) at the camera's distance is the view's bottom-left corner; the launcher
        // sits half a unit in from it.
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, -Camera.main.transform.position.z)) + new Vector3(0.5f, 0.5f);
        Reset();
    }

    void Update()
    {
        // Presses are ignored while nothing is loaded.
        if (loaded && Input.GetButtonDown("Fire1"))
        {
            if (!launchInitiated)
            {
                InitiateLaunch();
            }
            else
            {
                LaunchPackage();
                LoadNewPackage();
            }
        }
    }

    void LoadNewPackage()
    {
        currentPackage = packagePool.GetPooledObject();
        currentPackage.transform.position = transform.position - new Vector3(0, 5);
        currentPackage.transform.rotation = Quaternion.identity;
        currentPackage.SetActive(true);
        // Each axis scale is drawn separately from 0.2 to 1.6, and mass from 0.5 to 3.
        currentPackage.transform.localScale = new Vector3(Random.Range(0.2f, 1.6f), Random.Range(0.2f, 1.6f));
        currentPackage.rigidbody2D.mass = Random.Range(0.5f, 3f);
        packageWeightText.text = "Mass = " + currentPackage.rigidbody2D.mass + "kg\n";
        // -1 marks that nothing has been fired yet.
        if (previousMass != -1)
        {
            packageWeightText.text += "Previous mass = " + previousMass + "kg";
        }
        loaded = true;
        StartCoroutine("MoveToFiringPosition");
    }

    IEnumerator MoveToFiringPosition()
    {
        while (loaded)
        {
            // Reads the currentPackage field each frame, so once the next package loads, that is
            // the one being pulled.
            currentPackage.rigidbody2D.MoveToPosition(transform.position, 10f);
            yield return null;
        }
    }

    void InitiateLaunch()
    {
        launchInitiated = true;
        StartCoroutine("IncreaseLaunchSpeed");
    }

    void LaunchPackage()
    {
        previousMass = currentPackage.rigidbody2D.mass;
        // Keeps where this charge reached, nudged in z so it sits at a different depth from the
        // live line.
        previousShotLine.SetPosition(1, GetLinePoint() + new Vector3(0, 0, 0.1f));
        shotLine.SetPosition(1, transform.position);
        loaded = false;
        currentPackage.rigidbody2D.isKinematic = false;
        // The impulse is spread over one physics step, so launchAngle * launchForce is the
        // momentum given: force 6 on mass 2 adds velocity (3, 4.5).
        currentPackage.rigidbody2D.AddForce(launchAngle * launchForce, ForceMode.Impulse);
        Debug.Log("Finished, force = " + launchForce);
        launchInitiated = false;
        launchForce = 0f;
    }

    Vector3 GetLinePoint()
    {
        // The line is half the charge long: a force of 6 draws 3 units.
        return transform.position + (Vector3)(launchAngle.normalized * launchForce * 0.5f);
    }

    IEnumerator IncreaseLaunchSpeed()
    {
        while (launchInitiated)
        {
            // Grows per frame rather than per second, so at 60 frames a second the charge gains 9
            // each second.
            launchForce += 0.15f;
            shotLine.SetPosition(1, GetLinePoint());
            Debug.DrawRay(transform.position, launchAngle.normalized * launchForce);
            yield return null;
        }
    }

    void Reset()
    {
        packageWeightText.text = string.Empty;
        loaded = false;
        launchInitiated = false;
        previousMass = -1f;
        launchForce = 0f;
        packagePool.DisableAll();
        // Putting both ends at the launcher collapses each line to nothing.
        shotLine.SetPosition(0, transform.position);
        shotLine.SetPosition(1, transform.position);
        previousShotLine.SetPosition(0, transform.position);
        previousShotLine.SetPosition(1, transform.position);
    }

    public void StartGame()
    {
        LoadNewPackage();
    }

    public void EndGame()
    {
        Reset();
    }
}
