/*
 * Spawns NumberOfNPC identical yellow "@" labels at the world origin in Start. Each label is built
 * either with TextMeshPro or with the legacy TextMesh, so the two text components can be compared
 * under the same load.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType = 0;
        public int NumberOfNPC = 12;

        public Font TheFont;


        void Awake()
        {

        }

        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // SpawnType 0 selects TextMeshPro; any other value selects TextMesh, which needs
                // TheFont assigned.
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro textMeshPro = go.AddComponent<TextMeshPro>();
                    textMeshPro.alignment = TextAlignmentOptions.Midline;
                    textMeshPro.fontSize = 96;
                    textMeshPro.text = "@";
                    textMeshPro.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // A legacy TextMesh renders through its Renderer, so the font's material is
                    // assigned there as well as the font itself.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }
    }
}
