/*
 * Declares an empty MonoBehaviour component; attaching it adds no fields or behaviour.
 */
using UnityEngine;

#pragma warning disable 0219
#pragma warning disable 0168
#pragma warning disable 0162
#pragma warning disable 0649
 
[System.Serializable]
public class ButtonNameStarting : MonoBehaviour {
}
