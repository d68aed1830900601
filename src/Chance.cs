/*
 * Draws random elements without replacement: a working copy of the list loses each drawn element
 * and is refilled from the full list when empty, so with default settings every element comes up
 * once per cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chance<T> where T : class {

    /// <summary>
    /// Held by reference, not copied, so this is the caller's list and addChance/removeChance
    /// change it as well.
    /// </summary>
    public List<T> chances;
    List<T> currentChances;
    bool allowSameInRow = true;
    T last;
    public Chance(List<T> arr, bool allowSameInRow = true) {
        chances = arr;
        this.allowSameInRow = allowSameInRow;
        setChances(chances);
    }

    public void addChance(T element) {
        currentChances.Add(element);
        chances.Add(element);
    }

    public void removeChance(T element) {
        currentChances.Remove(element);
        chances.Remove(element);
    }

    public void setChances(List<T> chances) {
        this.chances = chances;
        // Only the working pool is a copy, so draws never shrink the full list.
        currentChances = copyArray(this.chances);
    }

    public void resetChances() {
        setChances(chances);
    }

    public int getLength() {
        return currentChances.Count;
    }

    public int getMaxLength() {
        return chances.Count;
    }

    public T getRndElement(bool resetOnEmpty = true, bool searchTillElementIsNotChance = false) {
        if (resetOnEmpty && currentChances.Count == 0) {
            setChances(chances);
        }
        T chance = chooseAndRemove(currentChances);
        if (!allowSameInRow) {
            // With a class constraint == compares references; each rejected draw is also removed
            // from the pool, and the refill keeps the loop supplied.
            while (last == chance) {
                chance = default(T);
                if (resetOnEmpty && currentChances.Count == 0) {
                    setChances(chances);
                }
                chance = chooseAndRemove(currentChances);
            }
            last = default(T);
            last = chance;
        }
        if (searchTillElementIsNotChance && chance is Chance<T>) {
            Chance<T> c = chance as Chance<T>;
            // The nested call uses its default arguments, so only one level of nesting is
            // resolved.
            return c.getRndElement();
        }
        return chance;
    }

    static public List<T> copyArray(List<T> array) {
        List<T> newArray = new List<T>();
        for (int i = 0; i < array.Count; i++) {
            newArray.Add(array[i]);
        }
        return newArray;
    }

    static public T chooseAndRemove( List<T> Options) {
        // The index comes from scaling UMath.random() by the pool size; List.Remove then drops the
        // first equal entry, so with duplicates the pool still shrinks by exactly one.
        int rnd = UMath.floor(UMath.random() * Options.Count);
        T Option = Options[rnd];
        Options.Remove(Option);
        return Option;
    }
}
