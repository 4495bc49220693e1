/*
 * Saves lists of strings or ints in PlayerPrefs as JSON under a chosen key and reads them back.
 * The second argument of each getter is never read; its type only selects the string or int
 * overload.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Zenritro_Utils
{
    // JsonUtility saves an object's fields only, so a list is saved inside one.
    [Serializable]
    class SavedArray<T>
    {
        public List<T> items = new List<T>();
    }

    public static List<string> getFromSavedArray(string arrayName, string wasteData)
    {
        // A missing key or an empty stored string gives a new empty list.
        List<string> myArray;

        string json = string.Empty;
        if (PlayerPrefs.HasKey(arrayName))
        {
            json = PlayerPrefs.GetString(arrayName, string.Empty);
        }
        if (json == string.Empty)
        {
            myArray = new List<string>();
        }
        else
        {
            myArray = JsonUtility.FromJson<SavedArray<string>>(json).items;
        }
        return myArray;
    }


    public static void addToSavedArray(string arrayName, string item)
    {
        // A string is added only when absent, so saved string lists hold no duplicates; the int
        // version below appends every value, duplicates included.
        List<string> myArray = getFromSavedArray(arrayName, item);
        if (!myArray.Contains(item))
        {
            myArray.Add(item);
            // The true argument writes indented JSON, which FromJson reads back the same way.
            string json = JsonUtility.ToJson(new SavedArray<string> { items = myArray }, true);
            PlayerPrefs.SetString(arrayName, json);
        }
    }//end func

    public static void addToSavedArray(string arrayName, int item)
    {
        List<int> myArray = getFromSavedArray(arrayName, item);
        myArray.Add(item);
        string json = JsonUtility.ToJson(new SavedArray<int> { items = myArray }, true);
        PlayerPrefs.SetString(arrayName, json);
    }

    public static List<int> getFromSavedArray(string arrayName,int wasteData)
    {
        List<int> myArray;

        string json = string.Empty;
        if (PlayerPrefs.HasKey(arrayName))
        {
            json = PlayerPrefs.GetString(arrayName, string.Empty);
        }
        if (json == string.Empty)
        {
            myArray = new List<int>();
        }
        else
        {
            myArray = JsonUtility.FromJson<SavedArray<int>>(json).items;
        }
        return myArray;
    }

}
