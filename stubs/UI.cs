// Stand-in for Unity's UI (UnityEngine.UI): a Button holds the click wiring that its scene gives it,
// a Text is the label that a script may hold.
using System;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public Action onClick;
	}

	public class Text : Behaviour
	{
	}
}
