/*
 * Reads a whole JSON file and deserializes it with System.Text.Json into a list of CastlePartData.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;

public class JsonUtil
{
    public static List<CastlePartData> readDataOfCastleParts(FileInfo jsonFileInfo)
    {
        using (var reader = new StreamReader(jsonFileInfo.FullName))
        {
            var jsonDataAsString = reader.ReadToEnd();
            return System.Text.Json.JsonSerializer.Deserialize<List<CastlePartData>>(jsonDataAsString);
        }
    }
}
