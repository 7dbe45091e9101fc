/*
 * Static helpers for debug output and small conversions: dictionaries and objects become text or
 * string maps, objects become XML, dictionaries merge into a new one, and floats are rounded up to
 * a step or to the next value in a list. No method keeps state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public static class OGUtil
{

    /// <summary>
    /// Returns null for a null dictionary and also for an empty one, since retVal is only set
    /// inside the loop; for example {"a": 1} gives "[ a ] = 1\n".
    /// </summary>
    public static string ConvertDictionaryToString(Dictionary<string, object> dict, bool showDebugLog = false)
    {
        if (dict == null)
        {
            return null;
        }

        string retVal = null;
        foreach (var item in dict)
        {
            retVal = (retVal != null) ? retVal : string.Empty;
            retVal = retVal + "[ " + item.Key + " ] = " + item.Value + "\n";
        }

        if (showDebugLog)
        {
            Debug.Log("OGUtil.DebugDictionary :: Contents for dictionary:\n" + retVal + "\n");
        }

        return retVal;
    }

    public static string ConvertDictionaryToString(Dictionary<string, string> dict, bool showDebugLog = false)
    {
        if (dict == null)
        {
            return null;
        }

        string retVal = null;
        foreach (var item in dict)
        {
            retVal = (retVal != null) ? retVal : string.Empty;
            retVal = retVal + "[ " + item.Key + " ] = " + item.Value + "\n";
        }

        if (showDebugLog)
        {
            Debug.Log("OGUtil.DebugDictionary :: Contents for dictionary:\n" + retVal + "\n");
        }

        return retVal;
    }

    /// <summary>
    /// Public fields come first, then public properties, each keyed by member name and turned into
    /// text with Convert.ToString.
    /// </summary>
    public static Dictionary<string, string> ConvertObjectToDictionary(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        Dictionary<string, string> retVal = new Dictionary<string, string>();
        var type = obj.GetType();
        var fields = type.GetFields();
        foreach (var field in fields)
        {
            // A null field or property value becomes an empty string; a property with index
            // parameters throws.
            retVal.Add(field.Name, Convert.ToString(field.GetValue(obj)));
        }

        var props = type.GetProperties();
        foreach (var prop in props)
        {
            retVal.Add(prop.Name, Convert.ToString(prop.GetValue(obj, null)));
        }

        return retVal;
    }

    /// <summary>
    /// The serializer is built for T, not for obj's runtime type; any failure, including a type
    /// mismatch, is logged and returns null, as does a null obj.
    /// </summary>
    public static string ConvertObjectToXmlString<T>(object obj, string instanceName = null, bool showDebugLog = false)
    {
        try
        {
            if (obj == null)
            {
                return null;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, obj);

            if (showDebugLog)
            {
                if (instanceName != null)
                {
                    Debug.Log("OGUtil.DumpObjectAsXml :: Printing Content for [ (" + typeof(T) + ") " + instanceName + " ] = \n\n" + writer + "\n\n");
                }
                else
                {
                    Debug.Log("OGUtil.DumpObjectAsXml :: Printing Content for [ " + typeof(T) + " ] = \n\n" + writer + "\n\n");
                }
            }

            if (writer != null)
            {
                return writer.ToString();
            }
        }
        catch (Exception exception)
        {
            Debug.Log("Failed to Print Content for [ (" + typeof(T) + "). Probably this can't be serialized to xml. Error=" + exception.Message);
        }

        return null;
    }

    /// <summary>
    /// Copies me and then each of others, in order, into a new T, so for a repeated key the last
    /// source wins; null sources, including me, are skipped, and no source is changed. For example,
    /// {a:1} merged with {a:2, b:3} gives {a:2, b:3}.
    /// </summary>
    public static T MergeDictionaries<T, K, V>(this T me, params IDictionary<K, V>[] others)
    where T : IDictionary<K, V>, new()
    {
        T newMap = new T();

        foreach (IDictionary<K, V> src in
            (new List<IDictionary<K, V>> { me }).Concat(others))
        {
            if (src != null)
            {
                foreach (KeyValuePair<K, V> p in src)
                {
                    newMap[p.Key] = p.Value;
                }
            }
        }

        return newMap;
    }

    public static int RoundUpToNearestNumber(float value, int nearestNumber)
    {
        // Divides as float and rounds up to a multiple: 12.3 with 5 gives CeilToInt(2.46) = 3, so
        // 15, while exactly 10 stays 10.
        int roundUpValue = Mathf.CeilToInt(value / nearestNumber) * nearestNumber;

        if (roundUpValue > (roundUpValue * 100))
        {
            nearestNumber = nearestNumber * 100;
            return roundUpValue;
        }
       
        //The game counter for nearest 5 and when the playtime is 0, it would show 0 as nearest number, hence this condition
        if (roundUpValue <= 0)
        {
            // Negative input lands here too: -3 with 5 gives a ceiling of 0, then 5.
            roundUpValue = nearestNumber;
        }

        return roundUpValue;
    }

    public static int RoundUpToNearestNumber(float value, int[] roundNumbers)
    {
        // Returns the first threshold, in array order, that is at least value, which for an
        // ascending array is the smallest one not below it. For example, {5, 10, 30} with 7 gives
        // 10 and with 50 gives 30; an empty array throws IndexOutOfRangeException.
        for (int i = 0; i < roundNumbers.Length; i++)
        {
            if (value <= roundNumbers[i])
                return roundNumbers[i];
        }
        return roundNumbers[roundNumbers.Length - 1]; //Return the last round value - same logic as the call limit of the ad
    }

}
