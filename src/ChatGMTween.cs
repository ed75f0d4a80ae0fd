/*
 * Scrolls the GM message from right to left on a looping linear tween while the message label has
 * text, and stops the tween when the text is cleared. The scroll is rebuilt whenever the text
 * changes.
 */
using UnityEngine;

public class ChatGMTween : MonoBehaviour
{
	public UILabel m_Title;

	public UILabel m_Message;

	private TweenPosition comp;

	private Vector3 mTitleLocalPos;

	private string mMessageText = string.Empty;

	private void Start()
	{
		this.comp = UITweener.Begin<TweenPosition>(base.gameObject, 10f);
		this.comp.method = UITweener.Method.Linear;
		this.comp.style = UITweener.Style.Loop;
		this.comp.enabled = false;
		// The title position is stored in the message parent's coordinates, so the start and end x
		// values below are offsets from the title.
		this.mTitleLocalPos = this.m_Message.transform.parent.InverseTransformPoint(this.m_Title.transform.position);
	}

	private void Update()
	{
		if (this.m_Message.text.Length > 0)
		{
			if (!this.comp.enabled || this.m_Message.text != this.mMessageText)
			{
				float titleWidth = this.m_Title.relativeSize.x * (float)this.m_Title.FontSize;
				this.comp.from = new Vector3(this.mTitleLocalPos.x + titleWidth + 800f, 3f, -5f);
				this.comp.to = new Vector3(this.mTitleLocalPos.x + titleWidth - this.m_Message.relativeSize.x * (float)this.m_Message.FontSize - 50f, 3f, -5f);
				// The scroll speed is fixed at 100 units per second: a 1000-unit span gives a 10 s
				// loop.
				this.comp.duration = Mathf.Abs(this.comp.from.x - this.comp.to.x) / 100f;
				this.comp.Reset();
				this.comp.enabled = true;
				this.mMessageText = this.m_Message.text;
			}
		}
		else if (this.comp.enabled)
		{
			this.comp.enabled = false;
			this.mMessageText = string.Empty;
		}
	}
}
