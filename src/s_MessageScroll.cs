/*
 * Crops the renderer's material to a centred band of the texture: the value is clamped to 0..1 and
 * drives the texture scale, offset and the object's y scale.
 */
using UnityEngine;

public class s_MessageScroll : MonoBehaviour
{
	private Material mat;
	private Transform tr;
	private float height;
	public float Height{
		get{
			return height;
		}
		set{
			if(mat == null) mat = GetComponent<Renderer>().material;
			if(tr == null) tr = transform;

			height = value;
			if(height>1)
			{
				height = 1;
			}
			else if(height<0)
			{
				height = 0;
			}
			mat.mainTextureScale = new Vector2(1,height);
			// The offset centres the band: height 0.4 gives offset 0.3, which shows texture v from
			// 0.3 to 0.7.
			mat.mainTextureOffset = new Vector2(0,(1-height)*0.5f);
			tr.localScale = new Vector3(1,height,1);
		}
	}
}
