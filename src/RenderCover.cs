/*
 * Each frame, sets the render queue of every renderer below this object to one above the draw call
 * of the nearest UIWidget on it or its parents, so those renderers draw after that widget.
 */
using UnityEngine;

public class RenderCover : MonoBehaviour
{

    private ParticleSystem[] particles;
    private Renderer[] renderers;
    private UIWidget tempUIWidget;

    /// <summary>
    /// The widget and child lookups run once here, so renderers added as children later are not
    /// adjusted.
    /// </summary>
    void Start()
    {
        tempUIWidget = gameObject.transform.GetComponentInParent<UIWidget>();
        particles = GetComponentsInChildren<ParticleSystem>();
        renderers = GetComponentsInChildren<Renderer>();
    }

    void Update()
    {
        if (particles!=null)
        {
            foreach (ParticleSystem particle in particles)
            {
                ChangeRendererSetting(particle.GetComponent<Renderer>());
            }
        }
        if (renderers!=null)
        {
            foreach (Renderer rd in renderers)
            {
                ChangeRendererSetting(rd);
            }
        }
    }

    private void ChangeRendererSetting(Renderer render)
    {
        if (render == null)
        {
            Debug.LogWarning("------>null.");
            return;
        }
        if (tempUIWidget == null)
        {
            Debug.LogWarning("Parents do not has UIWidget component.");
            return;
        }
        // The widget gets its draw call only once its panel has drawn it; until then nothing is set.
        if (tempUIWidget.drawCall == null)
        {
            return;
        }
        // Example: if the widget's draw call has queue 3000, each renderer's material gets 3001.
        render.sharedMaterial.renderQueue = tempUIWidget.drawCall.renderQueue + 1;
    }
}
