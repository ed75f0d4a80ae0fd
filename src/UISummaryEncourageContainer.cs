/*
 * Runs a card intro sequence in which every card reports each finished animation by message and a
 * shared counter advances the phase once all cards have reported. The phases run in order: begin
 * move done, then a delayed turn-back, then a shuffle, then re-enabling every card's collider with
 * a notification to the message target.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISummaryEncourageContainer : MonoBehaviour {
    public float WaitTurnBackTimeAfterBeginMoveDone;
    public float ShuffleTime;

    public GameObject MessageTargetGo;
    public List<UIFlipCard> FlipCardList = new List<UIFlipCard> ();

    /// <summary>
    /// Shared by all three phases and reset only when it reaches the card count, so phases must not
    /// overlap; with an empty list it never matches and nothing advances.
    /// </summary>
    private int mCountTiming = 0;

	void OnBeginMoveDone () {
        mCountTiming++;
        if (mCountTiming == FlipCardList.Count) {
            Invoke ("TurnBackAllCard", WaitTurnBackTimeAfterBeginMoveDone);
            mCountTiming = 0;
        }
	}

    void OnTurnBackDone() {
        mCountTiming++;
        if (mCountTiming == FlipCardList.Count) {
            ShuffleAllCard();
            mCountTiming = 0;
        }
    }

    void OnShuffleDone() {
        mCountTiming++;
        if (mCountTiming == FlipCardList.Count) {
            MakeAllCardAvailable();
            mCountTiming = 0;
        }
    }

    void TurnBackAllCard() {
        for (int i = 0; i < FlipCardList.Count; i++) {
            FlipCardList [i].TurnBack ();
        }

        if (MessageTargetGo != null) {
            MessageTargetGo.SendMessage("OnTurnBackAllCard");
        }
    }

    void ShuffleAllCard() {
        int card_count = FlipCardList.Count;
        for (int i = 0; i < card_count; i++) {
            // Card i tweens to the position of its mirror card n-1-i, so with 3 cards cards 0 and
            // 2 swap while the middle card still tweens and reports back.
            Vector3 new_position = FlipCardList [card_count - 1 - i].transform.localPosition;
            var tween_position = TweenPosition.Begin (FlipCardList [i].gameObject, ShuffleTime, new_position);
            tween_position.eventReceiver = this.gameObject;
            tween_position.callWhenFinished = "OnShuffleDone";
        }
    }

    void MakeAllCardAvailable() {
        for (int i = 0; i < FlipCardList.Count; i++) {
            FlipCardList [i].collider.enabled = true;
        }

        if (MessageTargetGo != null) {
            MessageTargetGo.SendMessage("OnAllCardAvailable");
        }
    }
}
