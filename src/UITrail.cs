/*
 * Draws a fading ribbon behind the widget's transform as an NGUI widget mesh, modelled on Unity's
 * Trail Renderer. Each OnFill moves the head section to the current transform, samples a new
 * section when the transform has moved far enough, and drops sections older than time. It then
 * emits one quad between each pair of neighbouring sections, with UV x and color driven by each
 * edge's age.
 */
using UnityEngine;
using System.Collections.Generic;

/*********************************************************************
 * 根据 Unity 的Trail Renderer 构建的 UI 尾部渐变残留效果
 */

class TronTrailSection
{
	public Vector3 point;
	public Vector3 point2;
	public Vector3 upDir;
	public float time;
}

public class UITrail : UIWidget {

	public float time = 2.0f;
	public float height = 0.5f;
	public float minDistance = 0.01f;
	public Color endColor = new Color(1,1,1,0);
	
	private float animationIncrement = 0.003f;
	private float currentTime;
	private float deltaTime;
	private float countTime;

	private List<TronTrailSection> sections = new List<TronTrailSection>();
	
	private BetterList<Vector3> m_verts = new BetterList<Vector3>();
	private BetterList<Vector2> m_uvs   = new BetterList<Vector2>();
	private BetterList<Color>   m_cols  = new BetterList<Color>();

	protected override void OnStart() 
	{
		base.OnStart ();
		this.IsUpdateEveryFrame = true;

		TronTrailSection section = new TronTrailSection();
		section.point = this.transform.position;
		section.upDir = this.transform.up;		
		section.point2 = this.transform.position + section.upDir * height;
		// A time this large keeps the head from being culled by the age check in OnFill while
		// Time.time stays under 10000 plus time.
		section.time = 10000;
		sections.Insert(0, section);

	}
	
	public override bool OnUpdate ()
	{ 
		//第一期不做更新
		return true;
	}

	void AddTrailInfo() 
	{
		currentTime = Time.time;		
		// Clamping to 0.066 caps the work at about 22 steps of 0.003 per frame. Leftover countTime
		// carries into the next frame: a 0.01 delta takes four steps and leaves 0.002.
		deltaTime =  Mathf.Clamp(Time.deltaTime, 0.0f, 0.066f);
		while (countTime < deltaTime) {		
			countTime += animationIncrement;
			if(this.time>0)
			{
				AddSection(Time.time - deltaTime + countTime);
			}else{
				ClearTrail ();
			}
		}	
		countTime -= deltaTime;	
	}

	void AddSection(float timeNow) 
	{		
		// Uses the squared distance to the newest sample at index 1. The transform does not move
		// within one frame's steps, so after the first insert the rest match it and add nothing.
		if (sections.Count == 1 || (sections[1].point - this.transform.position).sqrMagnitude > this.minDistance * this.minDistance)
			{
			TronTrailSection section = new TronTrailSection();
				section.point = this.transform.position;
			section.upDir = this.transform.up;		
			section.point2 = this.transform.position + section.upDir * height;
			section.time = timeNow;
				sections.Insert(1, section);		
			}	
	}
	
	void ClearTrail()
	{
		time = 0;
	}
	

	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
		MarkAsChanged();
		
		sections[0].point = this.transform.position;
		sections[0].upDir = this.transform.up;		
		sections[0].point2 = this.transform.position + sections[0].upDir * height;
		sections[0].time = 10000;
		
		AddTrailInfo ();
		
		// With time 2 and currentTime 10, tail sections stamped before 8 are removed.
		while (sections.Count > 0 && currentTime > sections[sections.Count-1].time + time)
			{
			sections.RemoveAt(sections.Count-1);
			}
		
		// At least two sections are needed to form a quad; with fewer, nothing is added to the
		// output lists.
		if (sections.Count < 2)
			{
			return;
			}
		
		m_verts.Clear();
		m_uvs.Clear ();
		m_cols.Clear ();
		
		// Count*4 slots are reserved. The loop fills the first (Count-1)*4, and the last four keep
		// zero values but are copied out as well.
		for (int i = 0; i < sections.Count*4;++i)
			{
			m_verts.Add(new Vector3(0.0f,0.0f,0.0f));
			m_uvs.Add(new Vector2(0.0f,0.0f));
			m_cols.Add(new Color(0.0f,0.0f,0.0f,0.0f));
			}
		
		
		TronTrailSection section = sections[0];
		TronTrailSection nextSection = sections[1];
		
		for (int i = 0; i < sections.Count-1;++i)
			{
			 section = sections[i];
			 nextSection = sections[i+1];
			
		
			float r = 0.0f;
			float r2 = 0.0f;
			// The head edge keeps r at 0. A section one second old with time 2 gives 0.5, so its
			// edge gets UV x 0.5 and the quad starting there is colored halfway to endColor.
			if (i != 0)
				{
				r = Mathf.Clamp01((currentTime - section.time)/time);
				}
			r2 = Mathf.Clamp01((currentTime - nextSection.time)/time);
			
			
			//经相机矩阵转换到Widget坐标统一
						
			m_verts[i*4+0] = cachedTransform.localToWorldMatrix.inverse.MultiplyPoint(UIRoot.mSelf.mCamera.worldToCameraMatrix.MultiplyPoint(nextSection.point) );
			m_verts[i*4+1] = cachedTransform.localToWorldMatrix.inverse.MultiplyPoint(UIRoot.mSelf.mCamera.worldToCameraMatrix.MultiplyPoint(nextSection.point2));
			m_verts[i*4+2] = cachedTransform.localToWorldMatrix.inverse.MultiplyPoint(UIRoot.mSelf.mCamera.worldToCameraMatrix.MultiplyPoint(section.point2));
			m_verts[i*4+3] = cachedTransform.localToWorldMatrix.inverse.MultiplyPoint(UIRoot.mSelf.mCamera.worldToCameraMatrix.MultiplyPoint(section.point));

			m_uvs[i*4+0] =	new Vector2(r2,0);
			m_uvs[i*4+1] =	new Vector2(r2,1);
			m_uvs[i*4+2] =	new Vector2(r,1);
			m_uvs[i*4+3] = 	new Vector2(r,0);
			
			Color lerpColor = Color.Lerp (color, endColor , r);
			
			m_cols[i*4+0] = lerpColor;
			m_cols[i*4+1] = lerpColor;
			m_cols[i*4+2] = lerpColor;
			m_cols[i*4+3] = lerpColor;
			
			}
		
		for (int i = 0; i < m_verts.size; i++)
			{
			verts.Add (m_verts[i]);
			uvs.Add(m_uvs[i]);
			cols.Add(m_cols[i]);
			}



	}
}
