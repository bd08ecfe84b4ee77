// Part of the stand-in for the Unity engine: RectTransform, Canvas and the UnityEngine.UI components as plain data.
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class RectTransform : Transform { public Vector2 anchoredPosition, sizeDelta; }
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour { public Color color = Color.white; public Material material; }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public TextAnchor alignment;
        public float lineSpacing = 1;
        public bool resizeTextForBestFit, alignByGeometry;
    }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;
        public void SetNativeSize() { if (sprite is not null && transform is RectTransform r) r.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// Nothing in this class raises onClick; Unity's Button invokes it on a pointer click or
        /// submit.
        /// </summary>
        public ButtonClickedEvent onClick = new();
    }
    public class ScrollRect : Behaviour { }
    public class Shadow : Behaviour { public Color effectColor = new(0, 0, 0, 0.5f); public Vector2 effectDistance = new(1, -1); }
}

namespace UnityEngine.EventSystems { public class EventSystem : Behaviour { } }
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }
