/*
 * Shows a score popup when a fish dies and hides it again after three seconds. Show activates the
 * object, plays the animation and chooses the special panel with a sprite, the boss panel or
 * neither, based on the fish type. It also plays a matching sound, writes the score and restarts
 * the timer. Update counts the timer down each frame and deactivates the object when it runs out.
 * Start deactivates the object so it begins hidden.
 */
using UnityEngine;

public class UIFishDieReward : MonoBehaviour
{
	[SerializeField]
	private UILabel label;

	[SerializeField]
	private GameObject boss;

	[SerializeField]
	private GameObject special;

	[SerializeField]
	private UISprite specialNameSprite;

	[SerializeField]
	private Animation anim;

	private bool bShow;

	/// <summary>
	/// Seconds left before the popup hides. Every Show resets it to 3, so a new reward during
	/// display extends the display.
	/// </summary>
	private float fTime = 3f;

	private void Start()
	{
		base.gameObject.SetActive(false);
	}

	public void Show(FishType fishType, int score)
	{
		base.gameObject.SetActive(true);
		anim.Play();
		// These four types show the special panel, each with its own sprite name, and play the
		// boss sound.
		if (fishType == FishType.SilverShark16)
		{
			special.SetActive(true);
			boss.SetActive(false);
			specialNameSprite.spriteName = "jbq_dbs";
			AudioController.Play("BigScoreBoss");
		}
		else if (fishType == FishType.GoldShark17)
		{
			special.SetActive(true);
			boss.SetActive(false);
			specialNameSprite.spriteName = "jbq_djs";
			AudioController.Play("BigScoreBoss");
		}
		else if (fishType == FishType.HaiTun18)
		{
			special.SetActive(true);
			boss.SetActive(false);
			specialNameSprite.spriteName = "jbq_ht";
			AudioController.Play("BigScoreBoss");
		}
		else if (fishType == FishType.BigShark20)
		{
			special.SetActive(true);
			boss.SetActive(false);
			specialNameSprite.spriteName = "jbq_hjs";
			AudioController.Play("BigScoreBoss");
		}
		else if (fishType == FishType.Long19 || fishType == FishType.GlodFrog || fishType == FishType.Likui || fishType == FishType.Wukong || fishType == FishType.HalfScreenFish || fishType == FishType.FullScreenFish || fishType == FishType.Monster || fishType == FishType.Moon || fishType == FishType.Longwang || fishType == FishType.Ship)
		{
			special.SetActive(false);
			boss.SetActive(true);
			AudioController.Play("BigScoreBoss");
		}
		else
		{
			// All other types hide both panels and play the ordinary score sound.
			special.SetActive(false);
			boss.SetActive(false);
			AudioController.Play("BigScore");
		}
		label.text = score.ToString();
		bShow = true;
		fTime = 3f;
	}

	private void Update()
	{
		if (bShow)
		{
			// The timer only decreases while it is positive, and the second check hides the popup
			// on the frame it reaches zero. For example, with 0.01 left and a deltaTime of 0.016,
			// the timer becomes -0.006 and the popup hides that frame.
			if (fTime > 0f)
			{
				fTime -= Time.deltaTime;
			}
			if (fTime <= 0f)
			{
				base.gameObject.SetActive(false);
				bShow = false;
			}
		}
	}
}
