/*
 * Empty MonoBehaviour base that GameController uses as the type of its registered player.
 */
using UnityEngine;

public class PlayerBase : MonoBehaviour {

}
