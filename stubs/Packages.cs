// Stand-in for the Unity packages that src/ uses (uGUI, scene management, Input System, XR
// Interaction Toolkit, TextMesh Pro), with only the members that src/ and the start call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	/// <summary>The frame loop runs the four layout methods of each active group once a frame.</summary>
	public abstract class LayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
		protected List<RectTransform> rectChildren = new List<RectTransform>();
		protected RectTransform rectTransform => GetComponent<RectTransform>();

		/// <summary>Gathers the active children that have a RectTransform.</summary>
		public virtual void CalculateLayoutInputHorizontal() =>
			rectChildren = transform.children.Where(c => c.gameObject.activeSelf).Select(c => c.GetComponent<RectTransform>()).Where(r => r is not null).ToList();

		public abstract void CalculateLayoutInputVertical();
		public abstract void SetLayoutHorizontal();
		public abstract void SetLayoutVertical();

		/// <summary>Axis 0 places the child from the left, axis 1 from the top.</summary>
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
		{
			if (axis == 0)
			{
				rect.rect.x = pos;
				rect.rect.width = size;
			}
			else
			{
				rect.rect.y = pos;
				rect.rect.height = size;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Next frame, every object not kept is destroyed and the registered scene is built.</summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
	}
}

namespace UnityEngine.InputSystem
{
	public class InputAction
	{
		/// <summary>What the controller's button or trigger reads now; the start sets it.</summary>
		public float value;

		public T ReadValue<T>() where T : struct => (T)(object)value;
	}

	public class InputActionReference : Object
	{
		public readonly InputAction action = new InputAction();
	}
}

namespace UnityEngine.XR.Interaction.Toolkit
{
	/// <summary>The controller's pointer line.</summary>
	public class XRInteractorLineVisual : Behaviour
	{
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : Behaviour
	{
		public string text = "";

		public void SetText(string sourceText) => text = sourceText;
		public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
	}
}
