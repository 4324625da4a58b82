/*
 * Keeps pooled objects in one list per kind index. GetAvailableItem returns the first item of that
 * kind that the checker accepts, or null when none qualifies. PushNewItemInstance appends a new
 * one. A kind outside 0 to kinds-1 makes the array index throw. capacityPerKind only sets each
 * list's initial size.
 */
using System.Collections.Generic;

public class ItemPool<T> where T : class
{
    public interface IsItemAvailable
    {
        bool IsItemAvailable(T item);
    }

    List<T>[] items;
    IsItemAvailable checker;

    public ItemPool(int kinds, int capacityPerKind, IsItemAvailable checker)
    {
        this.checker = checker;
        items = new List<T>[kinds];
        for (int i = 0; i < kinds; i++)
        {
            items[i] = new List<T>(capacityPerKind);
        }
    }

    public T GetAvailableItem(int kind)
    {
        foreach (var item in items[kind])
        {
            if (checker.IsItemAvailable(item))
            {
                return item;
            }
        }
        return null;
    }

    public void PushNewItemInstance(int kind, T item)
    {
        items[kind].Add(item);
    }
}
