// Stand-in for the EasyMotion2D plug-in's SpriteAnimation: plays clips over the loop's time, poses the sprites, sends the events.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteAnimation : MonoBehaviour
    {
        public static bool EnableParticle = true;

        public SpriteAnimationClip clip;
        public bool playAutomatically = true;
        public bool smoothAnimation = true;
        public bool applyRootColorToSpriteRenderer;
        public bool autoApplyAfterUpdate = true;
        public SpriteRendererUpdateMode updateMode = SpriteRendererUpdateMode.Auto;

        [SerializeField]
        private List<SpriteAnimationState> mStates = new List<SpriteAnimationState>();
        private SpriteAnimationState mCurrent;
        private Dictionary<SpriteAnimationComponentUpdateType, SpriteAnimationComponentUpdateDelegate> mHandlers =
            new Dictionary<SpriteAnimationComponentUpdateType, SpriteAnimationComponentUpdateDelegate>();
        private SpriteRenderer mRenderer;
        private SpriteAnimationClip mPosedClip;
        private List<SpriteTransform> mPosed = new List<SpriteTransform>();
        private List<ParticleContainer> mParticles = new List<ParticleContainer>();
        private int mLastFrame = -1;

        public SpriteRenderer spriteRenderer
        {
            get
            {
                if (mRenderer == null)
                {
                    mRenderer = GetComponent<SpriteRenderer>();
                }
                return mRenderer;
            }
        }

        public SpriteAnimationState this[string name]
        {
            get
            {
                foreach (SpriteAnimationState s in mStates)
                {
                    if (s.name == name)
                    {
                        return s;
                    }
                }
                return null;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (SpriteAnimationState s in mStates)
                {
                    if (s.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public void Start()
        {
            if (playAutomatically && clip != null)
            {
                Play();
            }
        }

        public void AddClip(SpriteAnimationClip newClip)
        {
            if (newClip != null)
            {
                AddClip(newClip, newClip.name);
            }
        }

        public void AddClip(SpriteAnimationClip newClip, string newName)
        {
            if (newClip == null)
            {
                return;
            }
            newClip.Blank();
            SpriteAnimationState old = this[newName];
            if (old != null)
            {
                mStates.Remove(old);
            }
            mStates.Add(new SpriteAnimationState(newName, newClip));
        }

        public void RemoveClip(SpriteAnimationClip oldClip)
        {
            mStates.RemoveAll(s => s.clip == oldClip);
        }

        public SpriteAnimationClip[] GetClips()
        {
            SpriteAnimationClip[] clips = new SpriteAnimationClip[mStates.Count];
            for (int i = 0; i < clips.Length; i++)
            {
                clips[i] = mStates[i].clip;
            }
            return clips;
        }

        public int GetClipCount()
        {
            return mStates.Count;
        }

        public void Clear()
        {
            mStates.Clear();
            mCurrent = null;
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            if (this[clip.name] == null)
            {
                AddClip(clip);
            }
            return Play(clip.name);
        }

        public bool Play(string name)
        {
            SpriteAnimationState state = this[name];
            if (state == null)
            {
                return false;
            }
            foreach (SpriteAnimationState s in mStates)
            {
                if (s != state)
                {
                    s.enabled = false;
                }
            }
            if (!state.enabled)
            {
                state.time = 0f;
            }
            state.enabled = true;
            state.isPaused = false;
            mCurrent = state;
            // A clip played during a frame starts from its first frame in that frame.
            mLastFrame = Time.frameCount;
            return true;
        }

        public void Stop()
        {
            StopAll();
        }

        public void StopAll()
        {
            foreach (SpriteAnimationState s in mStates)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Pause(string name)
        {
            SpriteAnimationState state = this[name];
            if (state != null)
            {
                state.isPaused = true;
            }
        }

        public void Resume(string name)
        {
            SpriteAnimationState state = this[name];
            if (state != null)
            {
                state.isPaused = false;
            }
        }

        public void AddComponentUpdateHandler(SpriteAnimationComponentUpdateType type, SpriteAnimationComponentUpdateDelegate handler)
        {
            SpriteAnimationComponentUpdateDelegate d;
            mHandlers.TryGetValue(type, out d);
            mHandlers[type] = d + handler;
        }

        public void RemoveComponentUpdateHandler(SpriteAnimationComponentUpdateType type, SpriteAnimationComponentUpdateDelegate handler)
        {
            SpriteAnimationComponentUpdateDelegate d;
            if (mHandlers.TryGetValue(type, out d))
            {
                mHandlers[type] = d - handler;
            }
        }

        public void ClearComponentUpdateHandler(SpriteAnimationComponentUpdateType type)
        {
            mHandlers.Remove(type);
        }

        private void CallHandlers(SpriteAnimationComponentUpdateType type)
        {
            SpriteAnimationComponentUpdateDelegate d;
            if (mHandlers.TryGetValue(type, out d) && d != null)
            {
                d(this);
            }
        }

        // Once a frame from the loop; called again in the same frame it only poses.
        public void Update()
        {
            float deltaTime = mLastFrame == Time.frameCount ? 0f : Time.deltaTime;
            mLastFrame = Time.frameCount;
            UpdateInternal(deltaTime);
        }

        public void UpdateInternal(float deltaTime)
        {
            CallHandlers(SpriteAnimationComponentUpdateType.Before);
            List<SpriteAnimationEvent> fired = new List<SpriteAnimationEvent>();
            foreach (SpriteAnimationState s in mStates.ToArray())
            {
                s.Advance(deltaTime, fired);
            }
            CallHandlers(SpriteAnimationComponentUpdateType.BeforeWithAnimationUpdated);
            CalculateData();
            foreach (SpriteAnimationEvent evt in fired)
            {
                if (this == null)
                {
                    break;
                }
                if (!string.IsNullOrEmpty(evt.functionName))
                {
                    gameObject.SendMessage(evt.functionName, evt, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        // Poses the renderer's sprites from the current clip at its time, then lets the handlers
        // adjust them.
        public void CalculateData()
        {
            SpriteRenderer r = spriteRenderer;
            if (mCurrent == null || !mStates.Contains(mCurrent))
            {
                mCurrent = mStates.Find(s => s.enabled);
            }
            if (mCurrent == null || mCurrent.clip == null)
            {
                // No clip plays: nothing is posed and the pose handlers don't run.
                return;
            }
            if (r != null && mCurrent != null && mCurrent.clip != null)
            {
                SpriteAnimationClip c = mCurrent.clip;
                if (mPosedClip != c || r.GetAttachSpriteCount() != mPosed.Count)
                {
                    r.Clear();
                    mPosed.Clear();
                    mPosedClip = c;
                    AddPosed(r, c.root);
                    foreach (SpriteAnimationComponent com in c.subComponents)
                    {
                        AddPosed(r, com);
                    }
                }
                float t = mCurrent.localTime;
                foreach (SpriteTransform st in mPosed)
                {
                    st.component.Sample(t, smoothAnimation, st);
                }
            }
            CallHandlers(SpriteAnimationComponentUpdateType.PoseToAnimation);
            CallHandlers(SpriteAnimationComponentUpdateType.BEFORE_CALC);
            CallHandlers(SpriteAnimationComponentUpdateType.Move);
            if (r != null && applyRootColorToSpriteRenderer && mPosed.Count > 0)
            {
                r.color = mPosed[0].color;
            }
            CallHandlers(SpriteAnimationComponentUpdateType.MATERIAL0);
            CallHandlers(SpriteAnimationComponentUpdateType.PostUpdate);
            if (r != null && autoApplyAfterUpdate)
            {
                r.Apply();
            }
        }

        private void AddPosed(SpriteRenderer r, SpriteAnimationComponent com)
        {
            if (com == null)
            {
                return;
            }
            SpriteTransform st = r.GetSpriteTransform(r.AttachSprite(null));
            st.name = com.name;
            st.component = com;
            mPosed.Add(st);
        }

        public ParticleContainer AttachParticle(GameObject prefab, string boneName, int layer, bool follow)
        {
            if (!EnableParticle || prefab == null)
            {
                return null;
            }
            GameObject go = (GameObject)Instantiate(prefab);
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            ParticleContainer container = go.GetComponent<ParticleContainer>();
            if (container == null)
            {
                container = go.AddComponent<ParticleContainer>();
            }
            mParticles.Add(container);
            return container;
        }

        public void UnAttachParticle(ParticleContainer container)
        {
            if (container != null && mParticles.Remove(container))
            {
                Destroy(container.gameObject);
            }
        }
    }
}
