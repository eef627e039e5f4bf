// Stand-in for Unity's UI (UnityEngine.UI): a Button holds the click wiring that its scene gives it,
// a Text holds its text.
using System;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public Action onClick;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
