/*
 * An empty plain class with no fields, methods or behavior.
 */
using UnityEngine;

public class IAPManager
{
}
