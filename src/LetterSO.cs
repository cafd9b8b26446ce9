/*
 * An empty ScriptableObject type with no fields or methods of its own.
 */
using UnityEngine;

public class LetterSO : ScriptableObject
{
}
