/*
 * Declares an empty component. Attaching it adds no behaviour.
 */
using UnityEngine;

public class FieldOfViewEditor : MonoBehaviour {

}
