/*
 * Adds nothing to aMenuElement and acts only as a distinct component type.
 */
using UnityEngine;

public class TextButton : aMenuElement
{
}
