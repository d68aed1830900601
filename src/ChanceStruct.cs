/*
 * Value-type counterpart of the draw-without-replacement picker: draws come from a copy of the
 * list that is refilled when empty, with an option to redraw a result equal to the previous one;
 * it offers no removal or nesting.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChanceStruct<T> where T : struct {

    List<T> chances;
    List<T> currentChances;
    bool allowSameInRow = true;
    /// <summary>
    /// Starts as default(T), so with allowSameInRow false a first draw equal to the default value,
    /// such as 0 for int, is redrawn.
    /// </summary>
    T last = new T();
    public ChanceStruct(List<T> arr, bool allowSameInRow = true) {
        chances = arr;
        this.allowSameInRow = allowSameInRow;
        setChances(chances);
    }

    public void addChance(T element) {
        currentChances.Add(element);
        chances.Add(element);
    }

    public void setChances(List<T> chances) {
        this.chances = chances;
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

        if (resetOnEmpty && currentChances.Count < 1) {
            setChances(chances);
        }
        T element = chooseAndRemove(currentChances);
        if (!allowSameInRow) {
            // Equals compares struct values, so separate list entries holding equal values still
            // count as a repeat.
            while (last.Equals(element)) {
                element = default(T);

                if (resetOnEmpty && currentChances.Count < 1) {
                    setChances(chances);
                }
                element = chooseAndRemove(currentChances);
            }

            last = default(T); last = element;
        }
        return element;
    }

    static public List<T> copyArray(List<T> array) {
        List<T> newArray = new List<T>();
        for (int i = 0; i < array.Count; i++) {
            newArray.Add(array[i]);
        }
        return newArray;
    }

    static public T chooseAndRemove(List<T> Options) {
        // With resetOnEmpty false the pool must not be empty, since this indexes into it.
        int rnd = UMath.floor(UMath.random() * Options.Count);
        T Option = Options[rnd];
        Options.Remove(Option);
        return Option;
    }

}
