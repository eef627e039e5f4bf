/*
 * On collision, stops this car's waypoint driving and destroys every WheelsRpm component in its
 * children. Hitting a "Criminal" also vibrates the device and takes a life through the HUD camera,
 * while hitting a "Car" raises the shared civilian-car counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsCollisionDetection : MonoBehaviour
{

    Component[] WheelScript;
    private GameObject hudCamera;

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {



        if (collision.gameObject.tag == "Criminal")
        {
            // The HUD camera is looked up by name on each Criminal hit, so if no "Hud Camera"
            // object exists the next call throws.
            hudCamera = GameObject.Find("Hud Camera");
            Handheld.Vibrate();


            Debug.Log("buildingHit");
            hudCamera.GetComponent<HudCameraScript>().consumeLife();
            this.gameObject.GetComponent<Way_Points>().enabled = false;
            WheelScript = this.gameObject.GetComponentsInChildren<WheelsRpm>();
            foreach (Component x in WheelScript)
            {
                Destroy(x);
                Debug.Log("SawatHit");
            }
        }

        if (collision.gameObject.tag == "Car")
        {
            this.gameObject.GetComponent<CarsCollisionDetection>().enabled = false;
            this.gameObject.GetComponent<Way_Points>().enabled = false;
            WheelScript = this.gameObject.GetComponentsInChildren<WheelsRpm>();
            foreach (Component x in WheelScript)
            {
                Destroy(x);
                Debug.Log("SawatHit");
            }

            // This static counter is shared across scripts and rises by one per "Car" collision,
            // so 2 becomes 3.
            Constants.CivilianCar = Constants.CivilianCar + 1;
            Debug.Log("Civilian  Car hit" + Constants.CivilianCar);
        }
    }
}
