/*
 * Sets the object's material once at start: rockMat on level 6, startMat on any other level.
 */
using UnityEngine;

public class Mat : MonoBehaviour 
{
    public Material startMat,rockMat,finalMat;
    void Start ()
    {

        if (Preferences.Instance.Level == 6)
        {
            gameObject.GetComponent<MeshRenderer>().material = rockMat;
        }
        else
        {
            gameObject.GetComponent<MeshRenderer>().material = startMat;
        }
    }
	
	void Update ()
    {
	
	}
}
