/*
 * Declares SaveUtil, a class with no members.
 */
using UnityEngine;

public class SaveUtil
{
    
}
