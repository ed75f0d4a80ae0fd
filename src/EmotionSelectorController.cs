/*
 * Builds a grid of clickable emotion sprites from the HeroEmotion atlas. A vertical root layout
 * holds rows of up to Column sprites, and each sprite carries an EmotionCellResponse with its
 * name. The atlas is reloaded on every enable and dropped on disable. The first enable creates the
 * root layout and leaves building to Start. Later enables clear the rows and call Start directly.
 */
using UnityEngine;
using System.Collections.Generic;

class EmotionSelectorController : MonoBehaviour
{
	public const int Column = 8;

	Vector3 SpriteScale = new Vector3(60, 60, 1);
	UILineFlowLayout mRootLayout;
	UIAtlas mAtlas;

	void OnEnable()
	{
		GameObject go = (GameObject)Resources.Load("Textures/HeroEmotions/HeroEmotion", typeof(GameObject));

		if (go != null)
		{
			mAtlas = go.GetComponent<UIAtlas>();
		}
		
		if (mRootLayout == null)
		{
			mRootLayout = NGUITools.AddChild(gameObject).AddComponent<UILineFlowLayout>();
			mRootLayout.gameObject.name = "RootLayout";
		}
		else
		{
			// When the object is enabled again, the existing rows are removed. Start runs only
			// once, so the grid is rebuilt here.
			NGUITools.RemoveChild(mRootLayout.transform);
			Start();
		}
	}

	void OnDisable()
	{
		mAtlas = null;
	}

	void Start()
	{
		if (mAtlas == null) return;
		List<string> spritenames = mAtlas.GetListOfSprites();
		// Ceiling division: 20 sprites give 2 remainder 4, so 3 rows of 8, 8 and 4.
		int row = spritenames.Count % Column == 0 ? spritenames.Count / Column : (spritenames.Count / Column) + 1;
		mRootLayout.childrens = new List<UILineFlowLayoutChild>();
		mRootLayout.Style = LineFlowLayoutStyle.Vertical;
		mRootLayout.Anchor = LineFlowLayoutAnchor.Left;
		for (int i = 0; i < row; i++)
		{
			UILineFlowLayout _Row = NGUITools.AddChild(mRootLayout.gameObject).AddComponent<UILineFlowLayout>();
			_Row.gameObject.name = "Row" + i;
			_Row.childrens = new List<UILineFlowLayoutChild>();
			mRootLayout.childrens.Add(new UILineFlowLayoutChild(_Row.transform, false));

			for (int j = 0; j < Column; j++)
			{
				// Ends the last, partial row once every sprite is placed.
				if (i * Column + j >= spritenames.Count) break;
				UISprite sprite = NGUITools.AddWidget<UISprite>(_Row.gameObject);

				sprite.pivot = UIWidget.Pivot.TopLeft;
				sprite.transform.localScale = SpriteScale;
				sprite.atlas = mAtlas;
				sprite.depth = 1024;
				sprite.spriteName = spritenames[i * Column + j];
				NGUITools.AddWidgetCollider(sprite.gameObject);
				EmotionCellResponse responseEvent = GameObjectOperator.GetOrAddComponent<EmotionCellResponse>(sprite.gameObject);
				responseEvent.mSpriteName = sprite.spriteName;
				_Row.childrens.Add(new UILineFlowLayoutChild(sprite.transform, false));

			}

			_Row.mRefreshCount += 2;

		}
		mRootLayout.mRefreshCount += 2;
	}
}
