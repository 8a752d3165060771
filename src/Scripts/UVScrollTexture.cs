/*
 * Scrolls a renderer's main texture offset along direction at speed, wrapping each component into
 * 0 to 1. It also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UVScrollTexture : MonoBehaviour
{
    public Vector2 direction;
    public float speed;

    Material renderMaterial;
    Vector2 scrollOffset;

    float speedDelta
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        get { return speed * Time.deltaTime; }
    }

    void OnEnable()
    {
        if (Application.isPlaying)
        {
            // In play mode .material gives this renderer its own copy. The edit-mode shared
            // material avoids creating instances outside play.
            renderMaterial = GetComponent<Renderer>().material;
        }
        else
        {
            renderMaterial = GetComponent<Renderer>().sharedMaterial;
        }

        scrollOffset = renderMaterial.mainTextureOffset;
    }

    void FixedUpdate()
    {
        scrollOffset += (direction * speedDelta);

        // One correction only wraps steps smaller than 1 per tick. For example, 0.98 plus 0.05
        // gives 1.03, which becomes 0.03.
        scrollOffset.x = scrollOffset.x > 1.0f ? scrollOffset.x - 1.0f : scrollOffset.x;
        scrollOffset.y = scrollOffset.y > 1.0f ? scrollOffset.y - 1.0f : scrollOffset.y;
        scrollOffset.x = scrollOffset.x < 0.0f ? scrollOffset.x + 1.0f : scrollOffset.x;
        scrollOffset.y = scrollOffset.y < 0.0f ? scrollOffset.y + 1.0f : scrollOffset.y;

        renderMaterial.mainTextureOffset = scrollOffset;
    }
}
