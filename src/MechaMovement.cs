/*
 * Moves the mecha exactly as GenericMovement does; calls to GetComponent<GenericMovement> find
 * this subclass.
 */
using UnityEngine;

public class MechaMovement : GenericMovement
{
}
