/*
 * Passes each rendered camera image through mat, or copies it unchanged while the shared static
 * flag is off.
 */
using UnityEngine;

public class s_StoryDisplacement : MonoBehaviour {
    public static bool doDisplacementFx = true;

    public Material mat;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (doDisplacementFx)
            Graphics.Blit(src, dest, mat);
        else
            Graphics.Blit(src, dest);
    }
}
