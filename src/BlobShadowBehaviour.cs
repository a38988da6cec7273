/*
 * Each frame moves the shadow mesh to the midpoint of the two toe bones found under this object at
 * Start. Its height comes from the midpoint's depth but never rises above the lower toe, and the
 * material's alpha fades as the toes rise.
 */
using System;
using UnityEngine;

public class BlobShadowBehaviour : MonoBehaviour
{
    public const String leftToeName =  "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 L Thigh/Bip01 L Calf/Bip01 L Foot/Bip01 L Toe0";
    public const String rightToeName = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 R Thigh/Bip01 R Calf/Bip01 R Foot/Bip01 R Toe0";
    public Material shadowMaterial;
    public GameObject shadowMesh;
    public GameObject leftToe;
    public GameObject rightToe;


    void Start () 
	{
        leftToe = FindGameObjectFromTransform(leftToeName);
        rightToe = FindGameObjectFromTransform(rightToeName);
	}
	
	public GameObject FindGameObjectFromTransform (String name) 
	{
        // Find with a slash path walks the child hierarchy; if either toe is missing, Update does
        // nothing.
        Transform trans = transform.Find(name);
        if (trans != null)
            return trans.gameObject;
        return null;
	}

	void Update () 
	{
	    if(enabled && leftToe!=null && rightToe!=null && shadowMesh!=null)
        {
            var toePos = Vector3.Lerp(leftToe.transform.position, rightToe.transform.position, 0.5f);
            // Lerp clamps t to 0..1, so a z of 0 or more gives -0.32 and a z of -6 or less gives
            // 0.11; z = -3 gives about -0.105.
            var shadowY = Mathf.Lerp(-0.32f, 0.110000014f, -toePos.z/6.0f);
            float toesMinY = Mathf.Min(leftToe.transform.position.y,rightToe.transform.position.y);
            if(shadowY > toesMinY)
                shadowY = toesMinY;
            toePos.y = shadowY;
            shadowMesh.transform.position = toePos; 
			// Fades as the lower toe rises above the shadow: up to 0.4 above it the clamp yields 0.6.
			float shadowTransparency = 1.0f - (toesMinY - shadowY);
            shadowTransparency = Mathf.Clamp(shadowTransparency,0.0f, 0.6f);
            if(shadowMaterial != null)
            {
                var color = shadowMaterial.color;
                color.a = shadowTransparency;
                // Both bears the attacher sets up share this material and mesh, so they write to
                // one alpha and one position.
                shadowMaterial.color = color;
            }
        }

	}
}
