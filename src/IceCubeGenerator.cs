/*
 * Spawns one ice cube at a tapped world position and then removes its own generator object.
 */
using UnityEngine;

public class IceCubeGenerator : MonoBehaviour
{
    public GameObject iceCubePrefab;
    private bool iceCubeGenerated;
    // Use this for initialization
    void Start()
    {
        // InputController finds the generator by this name.
        this.name = "iceCubeGenerator";
    }

    public void GenerateIceCube(Vector3 worldPos)
    {
        // Taps at or below y -26 are ignored; the flag blocks a second spawn before the deferred
        // Destroy takes effect.
        if (worldPos.y > -26.0f && !iceCubeGenerated)
        {
            var newIceCube = (GameObject)Instantiate(iceCubePrefab);
            newIceCube.transform.position = new Vector3(worldPos.x, worldPos.y, -24.0f);
            newIceCube.transform.parent = this.transform.parent;
            newIceCube.name = "iceCube";
            GameObject.Destroy(this.gameObject);
            iceCubeGenerated = true;
        }
    }
}
