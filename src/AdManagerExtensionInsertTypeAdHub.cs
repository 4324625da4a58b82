/*
 * Extension method returning the InsertTypeAdHub component on the given AdManager, or null when
 * the manager is null.
 */
using UnityEngine;
using UnityEngine.UI;

public static class AdManagerExtensionInsertTypeAdHub
{
    public static InsertTypeAdHub GetInsertTypeAdHub (this AdManager admanager)
    {
        if (admanager == null) {
            return null;
        }
        return admanager.GetComponent<InsertTypeAdHub> ();
    }
}
