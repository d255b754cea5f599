/*
 * Stand-in for the game engine's UI and event system (not the engine): images and texts on
 * RectTransforms in screen pixels, and the look-up of the UI objects under the pointer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The point is measured from the rect's position in screen pixels, cam is ignored and
            // true is always returned, while the engine uses the camera, rotation and scale.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void Awake()
        {
            current = this;
        }

        // The images under the pointer, topmost (the last made) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(Engine.Live().Reverse()
                .Where(g => g.GetComponent<Image>()?.raycastTarget == true && ((RectTransform)g.transform).Contains(eventData.position))
                .Select(g => new RaycastResult { gameObject = g }));
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
