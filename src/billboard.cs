/*
 * Each frame, turns toward a point made from the camera's x, its own height plus 90, and the
 * camera's z multiplied by inv (1, or 180 when inverted).
 */
using UnityEngine;

public class billboard : MonoBehaviour {
    public bool invertZaxis;
    private int inv;
	void Start () {
        if (invertZaxis)
        {
            inv = 180;
        }
        else
        {
            inv = 1;
        }
    }
	
	void Update () {
        transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y + 90, Camera.main.transform.position.z * inv));
	}
}
