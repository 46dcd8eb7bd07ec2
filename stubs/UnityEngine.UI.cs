// A plain stand-in for Unity's UI text, not Unity itself.
namespace UnityEngine.UI;

public class Text : Component
{
	public string text;
}
