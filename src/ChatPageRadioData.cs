/*
 * Serializable pairing of a radio label button with a chat channel value.
 */
using System;

[Serializable]
public class ChatPageRadioData
{
	public UIRadioLableButton labelButton;

	public EChannel pageEnum;
}
