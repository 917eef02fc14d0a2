/*
 * Static helpers that turn JSON text into objects of a requested type and back with JsonFx. The
 * text comes either from a string or from a TextAsset loaded by path from Unity's Resources
 * folders.
 */
using JsonFx.Json;
using UnityEngine;

public class JsonUtils {

    public static T ParserDataFromTxtFile<T>(string from_file_txt)
    {
        // The path is relative to a Resources folder and is given without the file extension.
        TextAsset textAsset =  Resources.Load(from_file_txt, typeof(TextAsset)) as TextAsset;
        return JsonReader.Deserialize<T>(textAsset.text);
    }


    public static string ExportDataString<T>(T inputDataObj)
    {
        return JsonWriter.Serialize(inputDataObj);
    }

    public static T ParserDataFromJsonString<T>(string json)
    {
        return JsonReader.Deserialize<T>(json);
    }

    public static string ParserContentDataToText(string txtFile)
    {
        TextAsset textAsset = Resources.Load(txtFile, typeof(TextAsset)) as TextAsset;
        return textAsset.text;
    }

    public static string ParserDataToTxt(string txtFile)
    {
        TextAsset textAsset = Resources.Load(txtFile, typeof(TextAsset)) as TextAsset;
        return textAsset.text;
    }
}
