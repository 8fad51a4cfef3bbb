/*
 * Adds no members beyond the DRADELOR_EventDispatcher it extends.
 */
using UnityEngine;
using DRADELOR.Events;


public class Pnl_Basic : DRADELOR_EventDispatcher
{
}
