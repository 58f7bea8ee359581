/*
 * When the scene starts, spawns NumberOfNPC copies of a yellow "@", all at the world origin.
 * SpawnType 0 uses TextMesh Pro, and any other value uses Unity's legacy TextMesh.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {


        /// <summary>
        /// Only 0 selects TextMesh Pro; any other value takes the legacy path, which needs TheFont
        /// assigned.
        /// </summary>
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0) // TMP
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0f, 0f, 0);
                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else // Legacy
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0f, 0f, 0);
                    TextMesh text = go.AddComponent<TextMesh>();
                    // The legacy renderer draws with the font's own material, so the glyphs come
                    // from that font's texture.
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;

                    text.anchor = TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    text.text = "@";
                }
            }
        }
    }
}
