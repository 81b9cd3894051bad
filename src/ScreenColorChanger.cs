using UnityEngine;

public class ScreenColorChanger : MonoBehaviour
{
    private Mesh mesh = null;
    private Color[] meshColors;

    public float offset = 0f;

    // Use this for initialization
    void Start()
    {
        // Reading MeshFilter.mesh gives this object its own mesh copy, so objects sharing the
        // source mesh keep their colors.
        mesh = this.GetComponent<MeshFilter>().mesh;
        meshColors = new Color[mesh.vertices.Length];
        // A single random color for every vertex gives a flat, per-instance tint.
        Color defaultColor = new Color(Random.value, Random.value, Random.value);
        for (int i = 0; i < meshColors.Length; i++) {
            meshColors[i] = defaultColor;
        }
        mesh.colors = meshColors;
    }

    // Update is called once per frame
    void Update()
    {
    }

    // The mesh copy is this object's own, so it goes with it.
    void OnDestroy()
    {
        Destroy(mesh);
    }
}
