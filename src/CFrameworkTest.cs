/*
 * A game system with no members of its own beyond CGameSystem.
 */
using UnityEngine;

public class CFrameworkTest : CGameSystem 
{
}
