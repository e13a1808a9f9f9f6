/*
 * Keeps this game object alive across scene loads once it starts.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

   private void Start() {
       DontDestroyOnLoad(gameObject);
   }
}
