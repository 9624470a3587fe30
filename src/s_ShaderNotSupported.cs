using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class s_ShaderNotSupported : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		StartCoroutine(BeforeMessageDelay());
	}

	IEnumerator BeforeMessageDelay()
	{
		// The message shows 1 s after Start.
		yield return new WaitForSeconds(1f);
		s_Message.Show(TMessageName.ShaderNotSupported);
	}
}
