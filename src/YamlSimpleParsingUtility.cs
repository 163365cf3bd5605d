using System;
using System.Linq;

/// <summary>
/// Helpers that read object names and transform line indexes from the text lines of a Unity scene
/// file.
/// </summary>
public class YamlSimpleParsingUtility
{

    /// <summary>
    /// НАХОДИТ ИМЯ ИГРОВОГО ОБЪЕКТА в строке YAML формата, которая ДОЛЖНА СОДЕРЖАТЬ СТРОКУ с именем игрового объекта,
    ///		статическим методом.
    /// </summary>
    /// <param name="lineOfYamlDocumentWithNameInside">строка YAML для парсинга, которая содержит имя объекта.</param>
    public static string parseNameOfGameObjectFromLine(string lineOfYamlDocumentWithNameInside)
    {
        /// предполагается формат: "  m_Name: Main  Camera" - из такой строки берем часть строки справа от первого двоеточия:
        string nameOfGameObjectFound = lineOfYamlDocumentWithNameInside.Substring(lineOfYamlDocumentWithNameInside.IndexOf(":") + 2);
        // Everything after the first colon and one space is kept, e.g. "Main  Camera", so a name
        // may itself hold a colon; a line with no colon yields the text from index 1.
        return nameOfGameObjectFound;
    }



    /// <summary>
    /// ПАРСИТ ИМЯ ИГРОВОГО ОБЪЕКТА из переданных оставшихся строк идущих за остальной версткой YAML документа игрового объекта.
    /// </summary>
    public static string parseNameOfGameObjectFromRemainderOfFile(string[] linesOfSceneFile, int indexOfSecondLineOfYamlDocumentOfGameObjectFound)
    {
        // Stays null when no m_Name line follows the given index.
        string nameOfGameObjectFound = null;
        
        int indexOfLast2ndYAMLline_of_gameObject = indexOfSecondLineOfYamlDocumentOfGameObjectFound;
        /// для подстраховки проверяем НЕ ВЫХОДИМ ЗА ПРЕДЕЛЫ ВСЕГО ФАЙЛА:
        for (int i = indexOfLast2ndYAMLline_of_gameObject + 1; i < linesOfSceneFile.Length; i++)
        {
            var lineOfCurrentSceneFile = linesOfSceneFile[i];

            // The first m_Name line after the index is taken, even if it belongs to a later
            // object.
            if (lineOfCurrentSceneFile.Contains("m_Name: "))
            {
                nameOfGameObjectFound = parseNameOfGameObjectFromLine(lineOfCurrentSceneFile);
                break;
            }
        }
        
        return nameOfGameObjectFound;
    }



    /// <summary>
    /// The search starts on the line after the given index; the -1 is replaced by whatever the
    /// service returns.
    /// </summary>
    public static int findIndexOfLineWith_rotation_of_gameObjectFound(string[] linesOfSceneFile, int indexOf2ndLine_of_gameObject)
    {
        int found_index = -1; /// если не найдено подходящих строк.

        int indexFromAttemtToFindLineWith__rotation_of_gameObject = indexOf2ndLine_of_gameObject + 1;

        found_index = TextService.findIndexOf1stLineContainingString(linesOfSceneFile, "m_LocalRotation: ", indexFromAttemtToFindLineWith__rotation_of_gameObject);
        return found_index;
    }


    /// <summary>
    /// Same search as for rotation, but for the first m_LocalPosition line after the index.
    /// </summary>
    public static int findIndexOfLineWith_position_of_gameObjectFound(string[] linesOfSceneFile, int indexOf2ndLine_of_gameObject)
    {
        int found_index = -1; /// если не найдено подходящих строк.

        int indexFromAttemtToFindLineWith__position_of_gameObject = indexOf2ndLine_of_gameObject + 1;

        /// пытаемся найти положение ВНУТРИ СЦЕНЫ.
        found_index = TextService.findIndexOf1stLineContainingString(linesOfSceneFile, "m_LocalPosition: ", indexFromAttemtToFindLineWith__position_of_gameObject);
        return found_index;
    }
}
