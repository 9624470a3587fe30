/*
 * Runs mat as a full-screen pass only while displacementsCount is above zero and the displacement
 * shader is not forced off. Otherwise it copies the frame unchanged.
 */
using UnityEngine;

public class s_Camera_Game : MonoBehaviour {

    public Material mat;

    public s_Camera_Displacement sDispCam;
    public Camera dispCam;

    private RenderTexture myRenderTexture;
    
    void Start () {
       
	}

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if((sDispCam.displacementsCount > 0) && (!s_Common.forceDisplaceShaderOff))
        {
            Graphics.Blit(src, dest, mat);
        }
        else
        {
            Graphics.Blit(src, dest);
        }
    }
	
}
