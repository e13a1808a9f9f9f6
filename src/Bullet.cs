/*
 * Moves a pooled projectile fired by a Cannon in a straight line each frame. Init stores the score
 * multiple and cannon index, and Play then sets the sprite, start position and heading and enables
 * movement. Update translates the bullet in world space. A bLoop bullet bounces off the screen
 * edges; any other move type goes back to GameObjectPoolMgr once it leaves the screen.
 * BulletTrigger handles hits and reads cannon, Multiple, CannonIndex, m_bulletType,
 * m_hitEffectType and damageRange from here.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public int CannonIndex
	{
		get;
		set;
	}

	public int Multiple
	{
		get;
		set;
	}

	/// <summary>
	/// Values read when the bullet lands: Multiple scales a fish's score into coins, and
	/// CannonIndex goes to the death judge and the hit report.
	/// </summary>
	public void Init(int scoreMultiple, int cannonIndex)
	{
		this.Multiple = scoreMultiple;
		this.CannonIndex = cannonIndex;
	}

	private void Awake()
	{
		// Cached so Update does not fetch the transform every frame.
		this.myTransform = base.transform;
	}

	public void Play(Cannon cannon, Vector3 bornPos, Vector3 dir)
	{
		this.cannon = cannon;
		// The local player's bullets use a sprite with "_1" appended, so spriteName "bullet"
		// becomes "bullet_1"; other players' bullets use spriteName as is.
		if (cannon.m_Player.m_BelongType == BelongType.Own)
		{
			this.bulletSprite.SetSprite(this.spriteName + "_1");
		}
		else
		{
			this.bulletSprite.SetSprite(this.spriteName);
		}
		base.transform.position = bornPos;
		this.SetDirection(dir);
		base.transform.gameObject.SetActive(true);
		this.bCanMove = true;
	}

	public void SetMoveType(BulletMoveType type)
	{
		this.m_bulletMoveType = type;
	}

	private void SetDirection(float angle)
	{
		base.transform.localEulerAngles = new Vector3(0f, 0f, angle);
	}

	private void SetDirection(Vector3 dir)
	{
		// The direction is flattened onto the XY plane so no speed is spent along z.
		dir.z = 0f;
		this.direction = dir;
		// Vector3.Angle is unsigned (0 to 180), so a rightward direction is negated to turn
		// clockwise; for example, dir (1,1) gives 45, which becomes -45.
		base.transform.localEulerAngles = new Vector3(0f, 0f, Vector3.Angle(dir, Vector3.up));
		if (dir.x > 0f)
		{
			base.transform.localEulerAngles *= -1f;
		}
	}

	private void Update()
	{
		if (!this.bCanMove)
		{
			return;
		}
		if (Camera.main == null)
		{
			return;
		}
		// Normalizing makes speed world units per second, whatever the length of the stored
		// direction.
		this.myTransform.Translate(this.direction.normalized * Time.deltaTime * this.speed, Space.World);
		// The screen-space position drives all of the edge tests below.
		Vector3 vector = Camera.main.WorldToScreenPoint(this.myTransform.position);
		if (this.m_bulletMoveType == BulletMoveType.bLoop)
		{
			// The bullet is clamped onto the crossed edge and only the velocity component pointing
			// outward is flipped, so a bullet already heading back is not turned again.
			if (vector.x < 0f || vector.x > (float)Screen.width)
			{
				Vector3 vector2 = Camera.main.ScreenToWorldPoint(new Vector3((float)Screen.width, (float)Screen.height, 0f));
				Vector3 vector3 = Camera.main.ScreenToWorldPoint(Vector3.zero);
				Vector3 position = this.myTransform.position;
				if (vector.x < 0f)
				{
					position.x = vector3.x;
					this.myTransform.position = position;
					if (this.direction.x < 0f)
					{
						this.direction.x = this.direction.x * -1f;
					}
				}
				else if (vector.x > (float)Screen.width)
				{
					position.x = vector2.x;
					this.myTransform.position = position;
					if (this.direction.x > 0f)
					{
						this.direction.x = this.direction.x * -1f;
					}
				}
				// Re-aims the sprite after a possible flip of the x component.
				this.SetDirection(this.direction);
			}
			if (vector.y < 0f || vector.y > (float)Screen.height)
			{
				Vector3 vector4 = Camera.main.ScreenToWorldPoint(new Vector3((float)Screen.width, (float)Screen.height, 0f));
				Vector3 vector5 = Camera.main.ScreenToWorldPoint(Vector3.zero);
				Vector3 position2 = this.myTransform.position;
				if (vector.y < 0f)
				{
					position2.y = vector5.y;
					this.myTransform.position = position2;
					if (this.direction.y < 0f)
					{
						this.direction.y = this.direction.y * -1f;
					}
				}
				else if (vector.y > (float)Screen.height)
				{
					position2.y = vector4.y;
					this.myTransform.position = position2;
					if (this.direction.y > 0f)
					{
						this.direction.y = this.direction.y * -1f;
					}
				}
				this.SetDirection(this.direction);
			}
		}
		else if (vector.x < 0f || vector.x > (float)Screen.width || vector.y < 0f || vector.y > (float)Screen.height)
		{
			GameObjectPoolMgr.Instance.BulletRecycling(this.m_bulletType, base.gameObject);
		}
	}

	public Cannon cannon;

	public BulletType m_bulletType;

	public HitEffect m_hitEffectType;

	[SerializeField]
	private tk2dSprite bulletSprite;

	[SerializeField]
	private string spriteName;

	[SerializeField]
	private BulletMoveType m_bulletMoveType;

	public float speed;

	/// <summary>
	/// BulletTrigger runs its fish-kill logic only when this is zero or less.
	/// </summary>
	public float damageRange;

	/// <summary>
	/// Update does nothing while this is false; Play sets it back to true.
	/// </summary>
	public bool bCanMove = true;

	private Vector3 direction;

	private Transform myTransform;
}
