/*
 * Drives a color gradient that loops every second over all sprite transforms whose names contain a
 * given string, by hooking the sprite animation's post-update. PlayColorGradient looks up the
 * gradient, collects the transforms and registers the handler. Each post-update then paints those
 * transforms with the gradient color for the current fraction of a second. An optional animation
 * tree calls ChangeState after animation changes so the list is rebuilt, and Destroy removes both
 * hooks and resets the fields.
 */
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using System;

public class SpriteColorGradient
{
	Gradient mColorGradent;
	SpriteAnimation mSpriteAnimation;
	float mStartTime;
	List<SpriteTransform> mSpriteTrans;
	string mSpriteName;
	bool isInited = false;
	/// <summary>
	/// true：混色，亮的那一面
	/// false：底色+颜色，暗的那一面
	/// </summary>
	bool mIsWeaponLight;
	AnimationTreeIns mAnimationTree;

	public void PlayColorGradient( SpriteAnimation spriteAnimation, string gradientName, string spriteName, bool weaponLight )
	{
		PlayColorGradient(spriteAnimation, gradientName, spriteName, weaponLight, null);
	}

	/// <summary>
	/// 开启一个颜色过渡动画
	/// </summary>
	/// <param name="spriteAnimation">Heroe's spr anim.</param>
	/// <param name="spriteName">武器sprite名字.</param>
	/// <param name="weaponLight">是否treid武器的亮面.</param>
	/// <param name="animationTree">whose CallBackAfterChangeAnim runs ChangeState, or null.</param>
	public void PlayColorGradient( SpriteAnimation spriteAnimation, string gradientName, string spriteName, bool weaponLight, AnimationTreeIns animationTree )
	{
		// Returns before any field is written, so isInited keeps its earlier value.
		if(spriteAnimation == null || spriteAnimation.spriteRenderer == null)	// 此时有可能武器已经被卸载
			return;
		mIsWeaponLight = weaponLight;
		mColorGradent = ColorGradientAsset.GetColorGradient(gradientName);
		mSpriteName = spriteName;
		mStartTime = Time.time;
		mSpriteAnimation = spriteAnimation; 
		spriteAnimation.AddComponentUpdateHandler( SpriteAnimationComponentUpdateType.PostUpdate, PostUpdateComponet );
		// The list is captured only now; transforms that appear after an animation change are
		// picked up only through ChangeState.
		mSpriteTrans = spriteAnimation.spriteRenderer.GetSpriteTransformsContainName(spriteName);
		// 监听changeAni来换源
		if(animationTree != null)
		{
			animationTree.CallBackAfterChangeAnim += ChangeState;
			mAnimationTree = animationTree;
		}
		isInited = true;
	}

	public void Destroy()
	{
		// Does nothing unless PlayColorGradient has completed. It removes the post-update handler
		// and the animation-change callback, so no further painting happens.
		if(!isInited)
			return;
		mSpriteAnimation.RemoveComponentUpdateHandler( SpriteAnimationComponentUpdateType.PostUpdate, PostUpdateComponet );
		mColorGradent = null;
		mSpriteTrans = null;
		mSpriteAnimation = null;
		if(mAnimationTree != null)
		{
			mAnimationTree.CallBackAfterChangeAnim -= ChangeState;
			mAnimationTree = null;
		}
		mIsWeaponLight = false;
		isInited = false;
	}

	public void ChangeState()
	{
		if(!isInited)
			return;
		// Rebuilds the list from the renderer's current transforms, using the name that was
		// stored.
		mSpriteTrans = mSpriteAnimation.spriteRenderer.GetSpriteTransformsContainName(mSpriteName);
	}

	void PostUpdateComponet( SpriteAnimation animation )
	{
		if(!isInited)
			return;
		if(mSpriteTrans == null || mSpriteTrans.Count == 0)	// 可能还没卸载武器component
			return;
		float time = Time.time - mStartTime;
		// This takes the fractional part of the elapsed seconds, so the gradient repeats every
		// second; 2.3 s evaluates at 0.3.
		float relativeTime = time - (int)Math.Floor(time);
		Color color = mColorGradent.Evaluate(relativeTime);

		for(int i=0; i<mSpriteTrans.Count; i++)
		{
			// The light side switches to linear dodge blending, while the other side keeps its
			// render mode and only takes the color.
			if(mIsWeaponLight)
				mSpriteTrans[i].renderMode = SpriteRenderMode.LinearDodge;
			// Each transform keeps its own alpha, and only the RGB channels come from the
			// gradient.
			color.a = mSpriteTrans[i].color.a;
			mSpriteTrans[i].color = color;
		}
	}
}
