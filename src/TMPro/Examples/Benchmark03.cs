/*
 * On start, spawns NumberOfNPC yellow "@" labels at the origin with font size 96. When SpawnType
 * is 0 they use TextMeshPro components; otherwise they use legacy TextMesh components built from
 * TheFont.
 */
using UnityEngine;


namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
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
                // Any SpawnType other than 0 takes the legacy branch, which needs TheFont
                // assigned.
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro textMeshComponent = go.AddComponent<TextMeshPro>();
                    textMeshComponent.alignment = TextAlignmentOptions.Center;
                    textMeshComponent.fontSize = 96;
                    textMeshComponent.text = "@";
                    textMeshComponent.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh textMeshComponent = go.AddComponent<TextMesh> ();
                    // A legacy TextMesh draws with its renderer's material, so the renderer is
                    // given the font's material to show the glyphs.
                    go.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMeshComponent.font = TheFont;
                    textMeshComponent.anchor = TextAnchor.MiddleCenter;
                    textMeshComponent.fontSize = 96;
                    textMeshComponent.color = new Color32(255, 255, 0, 255);
                    textMeshComponent.text = "@";
                }
            }
        }


    }
}
