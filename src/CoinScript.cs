/*
 * Flies pooled coin sprites from a spawn point to a target and then gives them back to the pool.
 * PlayCoinEffect takes gold or silver coins from GameObjectPoolMgr, calls Play on each, and plays
 * the coin sound once. Play places the coin, starts its child animation and launches the Move
 * coroutine. Move holds the coin still for stayTime, then steps it toward the target each frame
 * until it is close enough to be recycled.
 */
using UnityEngine;
using System.Collections;

public class CoinScript : MonoBehaviour
{
    public enum Type
    {
        kGold,
        kSilver,
    }

    /// <summary>
    /// Decides which pool the coin goes back to: kGold returns it as gold, any other value as
    /// silver.
    /// </summary>
    public Type coinType;
    Transform myTransform;
    /// <summary>
    /// Seconds the coin stays at its spawn point before Move starts steering it.
    /// </summary>
    float stayTime = 1.2f;
    /// <summary>
    /// Travel speed in world units per second, used by MoveTowards.
    /// </summary>
    [SerializeField]
    float speed = 20;

    /// <summary>
    /// Coin i spawns 1.75 units further along x than coin i-1; for num 3 they sit at bornPos,
    /// bornPos+1.75 and bornPos+3.5 on x, and all fly to the same target. With num 0 no coin
    /// spawns, but the sound still plays.
    /// </summary>
    public static void PlayCoinEffect(int num, bool bSilver, Vector3 bornPos, Vector3 target)
    {
        for (int i = 0; i < num; i++)
        {
            if (!bSilver)
            {
                GameObjectPoolMgr.Instance.GetGoldCoin()
                    .Play(bornPos + new Vector3(1.75f, 0, 0) * i, target);
            }
            else
            {
                GameObjectPoolMgr.Instance.GetSilverCoin()
                    .Play(bornPos + new Vector3(1.75f, 0, 0) * i, target);
            }
        }
        // Plays the sound once per call, not once per coin.
        AudioController.Play("CoinSound");
    }
	
    void Play(Vector3 pos, Vector3 target)
    {
        // Caches the transform here because Move reads myTransform every frame.
        myTransform = this.transform;
        myTransform.position = pos;
        // Gives the target the coin's own z, so the flight stays in one depth plane and the
        // distance check only measures x and y.
        target.z = pos.z;

        // Expects the animated visual to be child 0 of the coin.
        transform.GetChild(0).GetComponent<Animation>().Play();
        // Started by name, so Move receives the adjusted target as its single argument.
        StartCoroutine("Move", target);
    }

    IEnumerator Move(Vector3 target)
    {
        // Delays movement by stayTime, 1.2 seconds by default.
        yield return new WaitForSeconds(stayTime);
        float countTime = 0.0f;
        while(true)
        {
            countTime += Time.deltaTime;
            
            // Each frame covers at most deltaTime*speed; at 20 units per second and 60 fps that is
            // about 0.33 units.
            myTransform.position = Vector3.MoveTowards(myTransform.position, target, Time.deltaTime * speed);
            // A threshold of 0.1 rather than an exact equality check ends the flight.
            if (Vector3.Distance(myTransform.position, target) < 0.1f)
			{
			    // Hands the coin back with true for gold and false otherwise, then ends the
			    // coroutine so no further moves run on the recycled object.
			    GameObjectPoolMgr.Instance.CoinRecycling(this, coinType == Type.kGold);
				yield break;
			}
			yield return 0;
		}
    }
	
	
}
