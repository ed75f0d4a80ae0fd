/*
 * Makes an object pulse by ping-pong looping its position toward DesPos and its scale toward
 * DesScale, each with ease-in-out and its own duration. Awake starts both tweens, and StartTween
 * repeats the same setup to restart them.
 */
using UnityEngine;

public class RuneFlowTween : MonoBehaviour
{
	public float PosDuration;

	public float ScaleDuration;

	public Vector3 DesPos;

	public Vector3 DesScale;

	private void Awake()
	{
		TweenPosition tweenPosition = TweenPosition.Begin(gameObject, PosDuration, DesPos);
		// PingPongLoop runs the tween back and forth between its start and DesPos without
		// stopping.
		tweenPosition.style = UITweener.Style.PingPongLoop;
		tweenPosition.method = UITweener.Method.EaseInOut;
		TweenScale tweenScale = TweenScale.Begin(gameObject, ScaleDuration, DesScale);
		tweenScale.style = UITweener.Style.PingPongLoop;
		tweenScale.method = UITweener.Method.EaseInOut;
	}

	public void StartTween()
	{
		TweenPosition tweenPosition = TweenPosition.Begin(gameObject, PosDuration, DesPos);
		tweenPosition.style = UITweener.Style.PingPongLoop;
		tweenPosition.method = UITweener.Method.EaseInOut;
		TweenScale tweenScale = TweenScale.Begin(gameObject, ScaleDuration, DesScale);
		tweenScale.style = UITweener.Style.PingPongLoop;
		tweenScale.method = UITweener.Method.EaseInOut;
	}
}
