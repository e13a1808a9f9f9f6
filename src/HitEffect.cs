/*
 * Hit effect kinds kNet01 to kNet15, valued 0 to 14 in order.
 */
using UnityEngine;

//命中特效
public enum HitEffect
{
	kNet01,
	kNet02,
	kNet03,
	kNet04,
	kNet05,
	kNet06,
	kNet07,
	kNet08,
	kNet09,
	kNet10,
	kNet11,
	kNet12,
	kNet13,
	kNet14,
	kNet15
};
