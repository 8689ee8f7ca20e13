// Stand-in for the EventSystem input module (Unity engine): host-facing PointerDriver that delivers pointer, drag and drop events to the handlers of named objects.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public static class PointerDriver
	{
		private const int DragSteps = 4;

		private static bool s_Pressed;
		private static Vector2 s_PressPosition;

		// Pointer down, up and click on target; the click goes to the object that took the press
		// when it is also the click handler of target, as the EventSystem does.
		public static bool Click(GameObject target)
		{
			PointerEventData data = Press(target);
			GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? GetEventHandler<IPointerClickHandler>(target);
			Release();
			if (pressed == null)
				return false;
			Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
			if (pressed == GetEventHandler<IPointerClickHandler>(target))
				Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
			return true;
		}

		public static bool Down(GameObject target)
		{
			PointerEventData data = Press(target);
			return ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data)) != null;
		}

		public static bool Up(GameObject target)
		{
			PointerEventData data = At(target);
			Release();
			return ExecuteHierarchy<IPointerUpHandler>(target, h => h.OnPointerUp(data)) != null;
		}

		public static bool Enter(GameObject target)
		{
			PointerEventData data = At(target);
			return ExecuteHierarchy<IPointerEnterHandler>(target, h => h.OnPointerEnter(data)) != null;
		}

		// Enter and press on from, begin drag, move in a few steps to to (leaving from and entering
		// to half way), release on from, drop on to, end drag on from.
		public static bool Drag(GameObject from, GameObject to)
		{
			bool handled = Enter(from);
			PointerEventData data = Press(from);
			GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(from, h => h.OnPointerDown(data));
			handled |= pressed != null;
			handled |= ExecuteHierarchy<IBeginDragHandler>(from, h => h.OnBeginDrag(data)) != null;
			Camera camera;
			Vector2 end = ScreenPoint(to, out camera);
			Vector2 step = (end - data.pressPosition) / DragSteps;
			for (int i = 1; i <= DragSteps; i++)
			{
				data.delta = step;
				data.position = data.pressPosition + step * i;
				Input.mousePosition = data.position;
				// The last move comes with the release, which Unity's input module handles before any
				// drag in that frame: the pointer moves, and the end of the drag sees its speed.
				if (i < DragSteps)
					handled |= ExecuteHierarchy<IDragHandler>(from, h => h.OnDrag(data)) != null;
				if (i == DragSteps / 2)
				{
					handled |= ExecuteHierarchy<IPointerExitHandler>(from, h => h.OnPointerExit(data)) != null;
					handled |= ExecuteHierarchy<IPointerEnterHandler>(to, h => h.OnPointerEnter(data)) != null;
				}
			}
			data.delta = Vector2.zero;
			if (pressed != null)
				Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
			Release();
			handled |= ExecuteHierarchy<IDropHandler>(to, h => h.OnDrop(data)) != null;
			handled |= ExecuteHierarchy<IEndDragHandler>(from, h => h.OnEndDrag(data)) != null;
			return handled;
		}

		private static PointerEventData Press(GameObject target)
		{
			PointerEventData data = At(target);
			data.pressPosition = data.position;
			s_Pressed = true;
			s_PressPosition = data.position;
			Input.SetMouseButton(0, true);
			return data;
		}

		private static void Release()
		{
			s_Pressed = false;
			Input.SetMouseButton(0, false);
		}

		// The pointer is put on the target's screen point: a UI object's position through its canvas
		// camera (none = overlay, in pixels), a world object's (a RectTransform outside any canvas is
		// one) through the main camera.
		private static PointerEventData At(GameObject target)
		{
			Camera camera;
			PointerEventData data = new PointerEventData();
			data.position = ScreenPoint(target, out camera);
			data.pressPosition = s_Pressed ? s_PressPosition : data.position;
			data.pressEventCamera = camera;
			Input.mousePosition = data.position;
			return data;
		}

		private static Vector2 ScreenPoint(GameObject target, out Camera camera)
		{
			Transform t = target.transform;
			Canvas canvas = t is RectTransform ? target.GetComponentInParent<Canvas>() : null;
			if (canvas != null)
			{
				camera = canvas.worldCamera;
				return RectTransformUtility.WorldToScreenPoint(camera, t.position);
			}
			camera = Camera.main;
			return camera != null ? (Vector2)camera.WorldToScreenPoint(t.position) : (Vector2)t.position;
		}

		private static GameObject GetEventHandler<T>(GameObject target) where T : class
		{
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				if (Handlers<T>(t.gameObject).Length > 0)
					return t.gameObject;
			}
			return null;
		}

		// Returns the object that handled the event, or null.
		private static GameObject ExecuteHierarchy<T>(GameObject target, Action<T> call) where T : class
		{
			GameObject handler = GetEventHandler<T>(target);
			if (handler != null)
				Execute(handler, call);
			return handler;
		}

		// Every enabled handler on the object gets the event; an exception is logged, as Unity does.
		private static void Execute<T>(GameObject target, Action<T> call) where T : class
		{
			foreach (T handler in Handlers<T>(target))
			{
				try
				{
					call(handler);
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
				}
			}
		}

		private static T[] Handlers<T>(GameObject target) where T : class
		{
			return target.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)).Cast<T>().ToArray();
		}
	}
}
