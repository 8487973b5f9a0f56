/*
 * Drives one card on a Unity UI canvas. The tens and ones digits of its integer value are drawn as
 * two sprites fetched from UIGame42ResHelper. A flag state picks which child layers are active:
 * back, front, mask and an optional light mask. Those children are found by sibling index on first
 * use and cached, so the prefab's child order is part of the contract. Many members come in pairs
 * with identical bodies, such as SetValue/SetCard, ShowFront/TurnFront and RotateTo/TweenRotation.
 * Plain transform helpers apply values at once, while the tween helpers return DOTween tweeners
 * for the caller to chain.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
	internal class UIGame42Card : MonoBehaviour
	{
		internal void Refresh()
		{
		}

		/// <summary>
		/// Lifts the tile above the others while it is dragged.
		/// </summary>
		internal void StartDrag()
		{
			base.transform.SetAsLastSibling();
		}

		internal void Init()
		{
		}

		internal void Deactivate()
		{
			base.gameObject.SetActive(false);
		}

		internal void Activate()
		{
			base.gameObject.SetActive(true);
		}

		internal bool IsActive()
		{
			// activeSelf reports only this object's own flag, so this can return true while an
			// inactive parent keeps the card off screen.
			return base.gameObject.activeSelf;
		}

		internal int GetValue()
		{
			return this.value;
		}

		internal int GetFirstHalf()
		{
			return this.firstHalf;
		}

		internal int GetSecondHalf()
		{
			return this.secondHalf;
		}

		internal bool IsFaceUp()
		{
			// This is an exact comparison, so a combined state such as Front | Mask counts as not
			// face up even though the front layer is visible.
			return this.state == UIGame42Card.CardState.Front;
		}

		internal void SetValue(int cardValue)
		{
			// The value is split into decimal digits, and any hundreds digit is dropped: 35 gives
			// firstHalf 3 and secondHalf 5, and 135 gives the same.
			this.secondHalf = cardValue % 10;
			this.firstHalf = cardValue / 10 % 10;
			this.value = cardValue;
			// Each half image is guarded separately, so a front layer with a missing Image
			// component still stores the digits.
			if (this.GetFirstHalfImage() != null)
			{
				this.GetFirstHalfImage().sprite = UIGame42ResHelper.Instance.GetCardPoint(this.firstHalf);
				// The image is hidden when the resource helper returns no sprite for a digit,
				// instead of drawing an empty white box.
				this.GetFirstHalfImage().enabled = (this.GetFirstHalfImage().sprite != null);
				this.GetFirstHalfImage().SetNativeSize();
			}
			if (this.GetSecondHalfImage() != null)
			{
				this.GetSecondHalfImage().sprite = UIGame42ResHelper.Instance.GetCardPoint(this.secondHalf);
				this.GetSecondHalfImage().enabled = (this.GetSecondHalfImage().sprite != null);
				this.GetSecondHalfImage().SetNativeSize();
			}
			// Renaming the GameObject to the value (for example "35") makes cards identifiable in
			// the hierarchy.
			base.gameObject.name = cardValue.ToString();
		}

		internal static int[] SplitHalves(int cardValue)
		{
			// The order is ones digit first, then tens: 35 yields {5, 3}, the reverse of
			// firstHalf/secondHalf order.
			return new int[]
			{
				cardValue % 10,
				cardValue / 10 % 10
			};
		}

		internal static bool IsDouble(int cardValue)
		{
			// True when both digits match: 44 is true and 43 is false. A single-digit 0 counts as
			// 0 and 0, so it is true, while 5 splits into 0 and 5 and is false.
			int num = cardValue % 10;
			int num2 = cardValue / 10 % 10;
			return num == num2;
		}

		internal void ShowBack()
		{
			this.ApplyState(UIGame42Card.CardState.Back);
		}

		internal void ShowFront()
		{
			this.ApplyState(UIGame42Card.CardState.Front);
		}

		internal void ShowMask()
		{
			this.ApplyState(UIGame42Card.CardState.Mask);
		}

		/// <summary>
		/// The flags combine to 12, which shows the front and mask layers and hides the back and
		/// light mask in ApplyState.
		/// </summary>
		internal void ShowFrontMask()
		{
			this.ApplyState(UIGame42Card.CardState.Front | UIGame42Card.CardState.Mask);
		}

		internal void ShowFrontLightMask()
		{
			this.ApplyState(UIGame42Card.CardState.Front | UIGame42Card.CardState.LightMask);
		}

		internal void ShowLightMask()
		{
			this.ApplyState(UIGame42Card.CardState.LightMask);
		}

		internal void HideCard()
		{
			this.ApplyState(UIGame42Card.CardState.Hide);
		}

		internal void SwapHalves()
		{
			// Only the halves swap; value is untouched, so for 35 the card reports halves 5 and 3
			// while GetValue still returns 35.
			int num = this.firstHalf;
			this.firstHalf = this.secondHalf;
			this.secondHalf = num;
			if (this.GetFirstHalfImage() != null && this.GetSecondHalfImage() != null)
			{
				// Sprites are exchanged directly rather than reloaded, and SetNativeSize is not
				// called, so each Image keeps its previous size.
				Sprite sprite = this.GetFirstHalfImage().sprite;
				this.GetFirstHalfImage().sprite = this.GetSecondHalfImage().sprite;
				this.GetFirstHalfImage().enabled = (this.GetFirstHalfImage().sprite != null);
				this.GetSecondHalfImage().sprite = sprite;
				this.GetSecondHalfImage().enabled = (this.GetSecondHalfImage().sprite != null);
			}
		}

		internal void SetLocalEulerAngles(Vector3 angles)
		{
			base.transform.localEulerAngles = angles;
		}

		internal void SetLocalScale(Vector3 scale)
		{
			base.transform.localScale = scale;
		}

		internal Vector3 GetLocalScale()
		{
			return base.transform.localScale;
		}

		/// <summary>
		/// The transform must be a RectTransform; otherwise the cast yields null and the assignment
		/// throws.
		/// </summary>
		internal void SetAnchoredPosition(Vector2 position)
		{
			(base.transform as RectTransform).anchoredPosition = position;
		}

		internal Vector2 GetAnchoredPosition()
		{
			return (base.transform as RectTransform).anchoredPosition;
		}

		internal void SetPosition(Vector3 position)
		{
			base.transform.position = position;
		}

		internal Vector2 GetPosition()
		{
			// The world position is converted to Vector2, so its z component is dropped.
			return base.transform.position;
		}

		internal Vector3 GetLocalEulerAngles()
		{
			return base.transform.localEulerAngles;
		}

		internal Vector2 GetHalfSize()
		{
			// sizeDelta equals the rect's real size only when its anchors meet at one point; with
			// stretched anchors this half size is not the visible extent.
			return (base.transform as RectTransform).sizeDelta / 2f;
		}

		internal DG.Tweening.Tweener RotateTo(Vector3 angles, float duration = 0.2f)
		{
			// RotateMode.Fast turns by the shortest path, and OutQuart slows the motion sharply
			// near the end of the default 0.2 second duration.
			DG.Tweening.Tweener result = base.transform.DOLocalRotate(angles, duration, RotateMode.Fast);
			return result.SetEase(DG.Tweening.Ease.OutQuart);
		}

		internal DG.Tweening.Tweener ScaleTo(Vector3 scale, float duration = 0.2f)
		{
			DG.Tweening.Tweener result = base.transform.DOScale(scale, duration);
			return result.SetEase(DG.Tweening.Ease.OutQuart);
		}

		internal DG.Tweening.Tweener MoveAnchorTo(Vector2 position, float duration = 0.2f)
		{
			// This tween uses a linear ease, unlike the other tween helpers, and passes false so
			// positions are not snapped to whole pixels.
			DG.Tweening.Tweener result = (base.transform as RectTransform).DOAnchorPos(position, duration, false);
			return result.SetEase(DG.Tweening.Ease.Linear);
		}

		internal DG.Tweening.Tweener MoveTo(Vector3 position, float duration = 0.2f)
		{
			DG.Tweening.Tweener result = base.transform.DOMove(position, duration, false);
			return result.SetEase(DG.Tweening.Ease.OutQuart);
		}

		/// <summary>
		/// Same steps as SetValue: digits are stored, sprites are loaded and sized, and the
		/// GameObject is renamed.
		/// </summary>
		internal void SetCard(int cardValue)
		{
			this.secondHalf = cardValue % 10;
			this.firstHalf = cardValue / 10 % 10;
			this.value = cardValue;
			if (this.GetFirstHalfImage() != null)
			{
				this.GetFirstHalfImage().sprite = UIGame42ResHelper.Instance.GetCardPoint(this.firstHalf);
				this.GetFirstHalfImage().enabled = (this.GetFirstHalfImage().sprite != null);
				this.GetFirstHalfImage().SetNativeSize();
			}
			if (this.GetSecondHalfImage() != null)
			{
				this.GetSecondHalfImage().sprite = UIGame42ResHelper.Instance.GetCardPoint(this.secondHalf);
				this.GetSecondHalfImage().enabled = (this.GetSecondHalfImage().sprite != null);
				this.GetSecondHalfImage().SetNativeSize();
			}
			base.gameObject.name = cardValue.ToString();
		}

		internal static int[] GetHalves(int cardValue)
		{
			return new int[]
			{
				cardValue % 10,
				cardValue / 10 % 10
			};
		}

		/// <summary>
		/// Same digit test as IsDouble.
		/// </summary>
		internal static bool IsPair(int cardValue)
		{
			int num = cardValue % 10;
			int num2 = cardValue / 10 % 10;
			return num == num2;
		}

		internal void ShowObject()
		{
			base.gameObject.SetActive(true);
		}

		internal void HideObject()
		{
			base.gameObject.SetActive(false);
		}

		internal bool IsShown()
		{
			return base.gameObject.activeSelf;
		}

		internal int GetId()
		{
			return this.value;
		}

		internal int GetTop()
		{
			return this.firstHalf;
		}

		internal int GetBottom()
		{
			return this.secondHalf;
		}

		internal bool IsFront()
		{
			// An exact match with Front, like IsFaceUp.
			return this.state == UIGame42Card.CardState.Front;
		}

		internal void TurnFront()
		{
			this.ApplyState(UIGame42Card.CardState.Front);
		}

		internal void TurnBack()
		{
			this.ApplyState(UIGame42Card.CardState.Back);
		}

		internal void TurnMask()
		{
			this.ApplyState(UIGame42Card.CardState.Mask);
		}

		internal void TurnFrontMask()
		{
			this.ApplyState(UIGame42Card.CardState.Front | UIGame42Card.CardState.Mask);
		}

		internal void TurnFrontLightMask()
		{
			this.ApplyState(UIGame42Card.CardState.Front | UIGame42Card.CardState.LightMask);
		}

		internal void TurnLightMask()
		{
			this.ApplyState(UIGame42Card.CardState.LightMask);
		}

		internal void TurnHidden()
		{
			this.ApplyState(UIGame42Card.CardState.Hide);
		}

		/// <summary>
		/// Same swap as SwapHalves; value keeps its original digits.
		/// </summary>
		internal void FlipHalves()
		{
			int num = this.firstHalf;
			this.firstHalf = this.secondHalf;
			this.secondHalf = num;
			if (this.GetFirstHalfImage() != null && this.GetSecondHalfImage() != null)
			{
				Sprite sprite = this.GetFirstHalfImage().sprite;
				this.GetFirstHalfImage().sprite = this.GetSecondHalfImage().sprite;
				this.GetFirstHalfImage().enabled = (this.GetFirstHalfImage().sprite != null);
				this.GetSecondHalfImage().sprite = sprite;
				this.GetSecondHalfImage().enabled = (this.GetSecondHalfImage().sprite != null);
			}
		}

		internal void SetAnchorPos(Vector2 position)
		{
			(base.transform as RectTransform).anchoredPosition = position;
		}

		internal Vector2 GetAnchorPos()
		{
			return (base.transform as RectTransform).anchoredPosition;
		}

		internal void SetWorldPosition(Vector3 position)
		{
			base.transform.position = position;
		}

		internal Vector2 GetWorldPosition()
		{
			return base.transform.position;
		}

		internal Vector3 GetRotation()
		{
			return base.transform.localEulerAngles;
		}

		internal void SetRotation(Vector3 angles)
		{
			base.transform.localEulerAngles = angles;
		}

		internal Vector3 GetScale()
		{
			return base.transform.localScale;
		}

		internal void SetScale(Vector3 scale)
		{
			base.transform.localScale = scale;
		}

		internal Vector2 GetExtents()
		{
			return (base.transform as RectTransform).sizeDelta / 2f;
		}

		internal DG.Tweening.Tweener TweenRotation(Vector3 angles, float duration = 0.2f)
		{
			DG.Tweening.Tweener result = base.transform.DOLocalRotate(angles, duration, RotateMode.Fast);
			return result.SetEase(DG.Tweening.Ease.OutQuart);
		}

		internal DG.Tweening.Tweener TweenScale(Vector3 scale, float duration = 0.2f)
		{
			DG.Tweening.Tweener result = base.transform.DOScale(scale, duration);
			return result.SetEase(DG.Tweening.Ease.OutQuart);
		}

		internal DG.Tweening.Tweener TweenAnchorPos(Vector2 position, float duration = 0.2f)
		{
			DG.Tweening.Tweener result = (base.transform as RectTransform).DOAnchorPos(position, duration, false);
			return result.SetEase(DG.Tweening.Ease.Linear);
		}

		internal DG.Tweening.Tweener TweenPosition(Vector3 position, float duration = 0.2f)
		{
			DG.Tweening.Tweener result = base.transform.DOMove(position, duration, false);
			return result.SetEase(DG.Tweening.Ease.OutQuart);
		}

		private Transform GetBackTransform()
		{
			// Child 0 is taken as the back layer. GetChild has no count check here, so the card
			// needs at least three children for the back, front and mask getters.
			if (this.backTransform == null)
			{
				this.backTransform = base.transform.GetChild(0);
			}
			return this.backTransform;
		}

		private Transform GetFrontTransform()
		{
			if (this.frontTransform == null)
			{
				this.frontTransform = base.transform.GetChild(1);
			}
			return this.frontTransform;
		}

		private Transform GetMaskTransform()
		{
			if (this.maskTransform == null)
			{
				this.maskTransform = base.transform.GetChild(2);
			}
			return this.maskTransform;
		}

		private Transform GetLightMaskTransform()
		{
			// The light mask is optional: a card with only three children returns null, and
			// ApplyState skips that layer.
			if (this.lightMaskTransform == null && base.transform.childCount > 3)
			{
				this.lightMaskTransform = base.transform.GetChild(3);
			}
			return this.lightMaskTransform;
		}

		private Image GetFirstHalfImage()
		{
			if (this.firstHalfImage == null)
			{
				// The two half images are the first two children of the front layer, in top then
				// bottom order.
				this.firstHalfImage = this.GetFrontTransform().GetChild(0).GetComponent<Image>();
			}
			return this.firstHalfImage;
		}

		private Image GetSecondHalfImage()
		{
			if (this.secondHalfImage == null)
			{
				this.secondHalfImage = this.GetFrontTransform().GetChild(1).GetComponent<Image>();
			}
			return this.secondHalfImage;
		}

		private void ApplyState(UIGame42Card.CardState newState)
		{
			// The state is stored before any layer changes, so IsFaceUp reflects the new state
			// even if a layer is missing.
			this.state = newState;
			if (this.GetBackTransform() != null)
			{
				// The back layer uses equality rather than a flag test, so it shows only for plain
				// Back and never in a combined state.
				this.GetBackTransform().gameObject.SetActive(newState == UIGame42Card.CardState.Back);
			}
			if (this.GetFrontTransform() != null)
			{
				this.GetFrontTransform().gameObject.SetActive((newState & UIGame42Card.CardState.Front) == UIGame42Card.CardState.Front);
			}
			if (this.GetMaskTransform() != null)
			{
				this.GetMaskTransform().gameObject.SetActive((newState & UIGame42Card.CardState.Mask) == UIGame42Card.CardState.Mask);
			}
			if (this.GetLightMaskTransform() != null)
			{
				// Hide (1) matches none of the layer tests, so it switches every layer off while
				// the card object itself stays active.
				this.GetLightMaskTransform().gameObject.SetActive((newState & UIGame42Card.CardState.LightMask) == UIGame42Card.CardState.LightMask);
			}
		}

		private Transform backTransform;

		private Transform frontTransform;

		private Transform maskTransform;

		private Transform lightMaskTransform;

		private Image firstHalfImage;

		private Image secondHalfImage;

		/// <summary>
		/// Starts as Front, but no layer is toggled until the first Show or Turn call, so the
		/// prefab's own visibility applies until then.
		/// </summary>
		private UIGame42Card.CardState state = UIGame42Card.CardState.Front;

		/// <summary>
		/// The full value as last set; SwapHalves and FlipHalves leave it unchanged.
		/// </summary>
		private int value;

		private int firstHalf;

		private int secondHalf;

		/// <summary>
		/// Each member is a distinct power of two so states can be OR-ed together and tested with
		/// bit masks in ApplyState.
		/// </summary>
		[Flags]
		private enum CardState : int
		{
			Hide = 1,
			Back = 2,
			Front = 4,
			Mask = 8,
			LightMask = 16
		}
	}
}
