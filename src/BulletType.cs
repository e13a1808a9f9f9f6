/*
 * Bullet kinds: three base bullets, then three for each VIP level one to five, valued 0 to 17 in
 * order.
 */
using UnityEngine;

//子弹类型
public enum BulletType
{
	kBullet01,
	kBullet02,
	kBullet03,
	kVip1_01,
	kVip1_02,
	kVip1_03,
	kVip2_01,
	kVip2_02,
	kVip2_03,
	kVip3_01,
	kVip3_02,
	kVip3_03,
	kVip4_01,
	kVip4_02,
	kVip4_03,
	kVip5_01,
	kVip5_02,
	kVip5_03,

};
