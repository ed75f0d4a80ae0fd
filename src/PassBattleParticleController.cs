/*
 * Plays a timed reward effect after a battle is passed. The background scales up at once, the NPC
 * dialog closes at 0.05 s, and the explosion shows at 0.1 s.
 */
using UnityEngine;

public class PassBattleParticleController : MonoBehaviour 
{
    public GameObject Bag;
    public GameObject ParticleExplo;
    public GameObject particle;
    public GameObject Background;

	void Start () 
    {
        TweenScale tween1 = TweenScale.Begin(Background,0.15f,new Vector3(800,87,0));
        Invoke("WaitToCloseUI" , 0.05f);
        Invoke("WaitToExplo", 0.1f);
        Invoke("WaitToFly", 1f);
	}

    void WaitToCloseUI()
    {
        Client.DoCloseNPCDialog();
    }

    void WaitToExplo()
    {
        ParticleExplo.SetActive(true);
    }

    void WaitToFly()
    {
        // The bag flies to the first RefObject of the parent's UIParentMessageContainer from 1 s.
        // The flight ends at 1.65 s, and the parent is hidden at 2.25 s.
        GameObject flyTarget = transform.parent.gameObject.GetComponent<UIParentMessageContainer>().RefObject[0];
        particle.SetActive(true);
       TweenWorldPosition tween1 = TweenWorldPosition.Begin(Bag, 0.65f , flyTarget.transform.position , false);
       tween1.method = UITweener.Method.Acceler;
        TweenScale tween2 = TweenScale.Begin(Background, 0.8f, new Vector3(1600, 0, 0));
       
        Invoke("FlyFinish", 0.65f);
        Invoke("ScaleFinish", 0.65f + 0.6f);
    }

    void FlyFinish()
    {
        Destroy(particle);
        Destroy(Bag);
    }

    void ScaleFinish()
    {
        Client.BattleMgr.IsShowBattleAwardParticle = false;
        transform.parent.gameObject.SetActive(false);
    }
}
