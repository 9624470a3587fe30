/*
 * Animates the TMP_Text on the same GameObject with an endless coroutine: about ten times a second
 * it rescales each visible character by a random factor between 0.95 and 1.05 about its quad's
 * midpoint, then turns each line as a unit by a random angle within plus or minus 0.25 degrees
 * about the line's center. A text-changed handler raises a flag that makes the coroutine resize
 * its vertex buffers before its next pass. Awake must fill m_TextComponent before Start launches
 * the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace TMPro.Examples
{
    public class VertexShakeB : MonoBehaviour
    {

        public float AngleMultiplier = 1.0f;
        public float SpeedMultiplier = 1.0f;
        public float CurveScale = 1.0f;

        /// <summary>
        /// Requires a TMP_Text on this GameObject; the coroutine calls into it with no null check.
        /// </summary>
        private TMP_Text m_TextComponent;
        /// <summary>
        /// Written by ON_TEXT_CHANGED and cleared by the coroutine after it rebuilds its buffers.
        /// </summary>
        private bool hasTextChanged;

        void Awake()
        {
            m_TextComponent = GetComponent<TMP_Text>();
        }

        void OnEnable()
        {
            // Subscribing here and removing in OnDisable keeps the global event from calling this
            // component while it is disabled.
            TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);
        }

        void OnDisable()
        {
            TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
        }

        void Start()
        {
            // Start runs once per component, so only one animation coroutine is launched.
            StartCoroutine (AnimateVertexColors());
        }

        void ON_TEXT_CHANGED(UnityEngine.Object obj)
        {
            // The event is raised for any TMP text object, so only this component's own changes
            // set the flag.
            if (obj == m_TextComponent)
                hasTextChanged = true;
        }

        /// <summary>
        /// Method to shake the vertex positions of a TMP Text object.
        /// </summary>
        IEnumerator AnimateVertexColors()
        {
            // Force an update of the mesh to get valid values for all properties.
            m_TextComponent.ForceMeshUpdate();

            TMP_TextInfo textInfo = m_TextComponent.textInfo;

            // Begins empty with the flag set, so the first pass always allocates.
            Vector3[][] copyOfVertices = new Vector3[0][];
            hasTextChanged = true;

            while (true) //loop forever
            {
                // CHECK FOR CHANGE IN THE NUMBER OF OBJECTS
                if (hasTextChanged)
                {
                    // Update Geometry
                    if (copyOfVertices.Length < textInfo.meshInfo.Length)
                    {
                        // The outer array only grows; slots beyond meshInfo.Length are ignored by
                        // the loops below.
                        copyOfVertices = new Vector3[textInfo.meshInfo.Length][];
                    }

                    for (int i = 0; i < textInfo.meshInfo.Length; i++)
                    {
                        int length = textInfo.meshInfo[i].vertices.Length;
                        // A fresh buffer per sub-mesh, sized to its current vertex array, so
                        // vertexIndex stays in range after the text grows.
                        copyOfVertices[i] = new Vector3[length];
                    }

                    hasTextChanged = false;
                }

                int characterCount = textInfo.characterCount;

                // If No Characters then just yield and wait for some text to be added
                if (characterCount == 0)
                {
                    // With no characters it polls every 0.25 seconds and rechecks the flag.
                    yield return new WaitForSeconds(0.25f);
                    continue;
                }

                // Iterate each Line of Characters 
                int lineCount = textInfo.lineCount;
                for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
                {
                    int firstCharIndex = textInfo.lineInfo[lineIndex].firstCharacterIndex;
                    int lastCharIndex = textInfo.lineInfo[lineIndex].lastCharacterIndex;

                    // Midpoint of the first character's bottom-left and the last one's top-right,
                    // the center of the line's box; (0,0,0) and (100,20,0) give (50,10,0).
                    Vector3 referenceCenter = (textInfo.characterInfo[firstCharIndex].bottomLeft + textInfo.characterInfo[lastCharIndex].topRight) / 2f;
                    // One angle per line per pass, so every character on a line tilts together.
                    Quaternion lineRotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-0.25f, 0.25f));

                    for (int i = firstCharIndex; i <= lastCharIndex; i++)
                    {
                        // Invisible characters such as spaces are skipped and their slots are not
                        // written.
                        if (!textInfo.characterInfo[i].isVisible)
                            continue;

                        // Get the index of the material reference in the text object.
                        int materialIndex = textInfo.characterInfo[i].materialReferenceIndex;

                        // Get the index of the first vertex of this character.
                        int vertexIndex = textInfo.characterInfo[i].vertexIndex;

                        // Get a reference to the cached vertices.
                        Vector3[] src_vertices = textInfo.meshInfo[materialIndex].vertices;

                        // Vertices 0 and 2 of a TMP character quad are opposite corners, so their
                        // average is the quad's center; bottom-left (10,0) and top-right (20,30)
                        // give (15,15).
                        Vector3 charMidBasline = (src_vertices[vertexIndex + 0] + src_vertices[vertexIndex + 2]) / 2;

                        // APPLY EXPANDING AND SCALING
                        copyOfVertices[materialIndex][vertexIndex + 0] = src_vertices[vertexIndex + 0] - charMidBasline;
                        copyOfVertices[materialIndex][vertexIndex + 1] = src_vertices[vertexIndex + 1] - charMidBasline;
                        copyOfVertices[materialIndex][vertexIndex + 2] = src_vertices[vertexIndex + 2] - charMidBasline;
                        copyOfVertices[materialIndex][vertexIndex + 3] = src_vertices[vertexIndex + 3] - charMidBasline;

                        float randomScale = UnityEngine.Random.Range(.95f, 1.05f);

                        // Zero translation and identity rotation leave a pure uniform scale; 1.05
                        // turns a corner offset of (5,15) into (5.25,15.75).
                        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, (Vector3.one * randomScale));

                        copyOfVertices[materialIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 0]);
                        copyOfVertices[materialIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 1]);
                        copyOfVertices[materialIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 2]);
                        copyOfVertices[materialIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 3]);


                        copyOfVertices[materialIndex][vertexIndex + 0] += charMidBasline;
                        copyOfVertices[materialIndex][vertexIndex + 1] += charMidBasline;
                        copyOfVertices[materialIndex][vertexIndex + 2] += charMidBasline;
                        copyOfVertices[materialIndex][vertexIndex + 3] += charMidBasline;


                        // APPLY OFFSET TO GET TO ORIGINAL POSITION

                        copyOfVertices[materialIndex][vertexIndex + 0] -= referenceCenter;
                        copyOfVertices[materialIndex][vertexIndex + 1] -= referenceCenter;
                        copyOfVertices[materialIndex][vertexIndex + 2] -= referenceCenter;
                        copyOfVertices[materialIndex][vertexIndex + 3] -= referenceCenter;

                        matrix = Matrix4x4.TRS(Vector3.zero, lineRotation, Vector3.one);

                        copyOfVertices[materialIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 0]);
                        copyOfVertices[materialIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 1]);
                        copyOfVertices[materialIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 2]);
                        copyOfVertices[materialIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[materialIndex][vertexIndex + 3]);


                        copyOfVertices[materialIndex][vertexIndex + 0] += referenceCenter;
                        copyOfVertices[materialIndex][vertexIndex + 1] += referenceCenter;
                        copyOfVertices[materialIndex][vertexIndex + 2] += referenceCenter;
                        copyOfVertices[materialIndex][vertexIndex + 3] += referenceCenter;
                    }
                }

                // PUSH VERTEX CHANGES

                for (int i = 0; i < textInfo.meshInfo.Length; i++)
                {
                    // Results go only to the mesh while the textInfo.meshInfo vertices stay
                    // unchanged, so each pass starts from the undistorted layout and the jitter
                    // does not accumulate.
                    textInfo.meshInfo[i].mesh.vertices = copyOfVertices[i];
                    m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
                }

                // A 0.1 second wait gives roughly ten updates per second.
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
