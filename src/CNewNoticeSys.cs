/*
 * Declares an empty game system that adds no members of its own.
 */
using UnityEngine;

public class CNewNoticeSys : CGameSystem
{
}
