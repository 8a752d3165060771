// Stand-in for Unity's UI, EventSystems and Events, and for the Standard Assets' ColorCorrectionLookup.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> c_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => c_Listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction l_Call in c_Listeners.ToArray())
                l_Call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
        public Vector2 position;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;

        internal override string Describe() => "Text \"" + text + "\" " + color;
    }

    public class Image : Behaviour
    {
        float c_FadeFrom, c_FadeTo, c_FadeTime, c_FadeDuration;

        public Sprite sprite, overrideSprite;
        public Color color = Color.white;

        // Moves the CanvasRenderer's alpha to the target over the duration.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CanvasRenderer l_Renderer = GetComponent<CanvasRenderer>();
            c_FadeFrom = l_Renderer == null ? 1 : l_Renderer.c_Alpha;
            c_FadeTo = alpha;
            c_FadeTime = 0;
            c_FadeDuration = duration;
        }

        internal override void Advance()
        {
            CanvasRenderer l_Renderer = GetComponent<CanvasRenderer>();
            if (c_FadeDuration <= 0 || l_Renderer == null)
                return;
            // The fade always steps by scaled Time.deltaTime, because this stub ignores
            // ignoreTimeScale, unlike Unity, which uses unscaled time when it is true.
            c_FadeTime = System.Math.Min(c_FadeTime + Time.deltaTime, c_FadeDuration);
            l_Renderer.c_Alpha = c_FadeFrom + (c_FadeTo - c_FadeFrom) * c_FadeTime / c_FadeDuration;
            if (c_FadeTime >= c_FadeDuration)
                c_FadeDuration = 0;
        }

        internal override string Describe() => "Image " + (sprite == null ? "none" : sprite.name) + (overrideSprite == null ? "" : " shows " + overrideSprite.name) + " " + color;
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only enabled is checked here, while Unity's Button also requires an active
            // GameObject, an interactable button and a left-button click.
            if (enabled)
                onClick.Invoke();
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    // Stand-in for the Standard Assets' colour grading effect: only the lookup texture's name.
    public class ColorCorrectionLookup : UnityEngine.MonoBehaviour
    {
        public string basedOnTempTex = "";
    }
}
