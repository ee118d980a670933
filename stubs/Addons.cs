// Stand-in for the 2D Toolkit (tk2dSprite, tk2dUIItem) and EasyFontTextMesh add-ons (not their
// code): sprites and texts remember what they show; a UI item names the target and the methods
// that a tap sends.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;
	// The sprite shown now: the name, or the id as text.
	public string spriteName = "";

	public void SetSprite(string name) { spriteName = name; }
	public void SetSprite(int id) { spriteName = id.ToString(); }
}

[RequireComponent(typeof(BoxCollider))]
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";
	public string SendMessageOnReleaseMethodName = "";
}

[RequireComponent(typeof(MeshRenderer))]
public class EasyFontTextMesh : MonoBehaviour
{
	public string Text = "";
	public float Size = 1f;
	public Color FontColorTop = Color.white;
	public Color FontColorBottom = Color.white;

	public void SetColor(Color color)
	{
		FontColorTop = color;
		FontColorBottom = color;
	}
}
