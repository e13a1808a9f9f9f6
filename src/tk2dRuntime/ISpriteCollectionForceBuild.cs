/*
 * Lets an object say whether it uses a sprite collection and force a rebuild.
 */
using UnityEngine;

namespace tk2dRuntime
{
	public interface ISpriteCollectionForceBuild { bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection); void ForceBuild(); }
}
