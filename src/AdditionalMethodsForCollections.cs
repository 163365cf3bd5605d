using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AdditionalMethodsForCollections
{
    private static void __I_AM_IOS_LINQ_HACK_FUNC() {
        var abc = new List<int> ();
    }

    /// <summary>
    /// Переворачивает коллекцию коллекций на указанное число элементов
    /// </summary>
    /// <param name="collection">Коллекция, которую необходимо перевернуть</param>
    /// <param name="range">Количество элементов, на которое нужно перевернуть коллекцию</param>
    /// <example>Входные данные: {1, 2, 3, 4, 5, 6}, range = 2 --> Входные данные: {5, 6, 3, 4, 1, 2} </example>
    /// <exception cref="Exception">Выбрасывается в случае если не удалось перевернуть коллекцию</exception>
    /// <returns>Перевернутую коллекцию</returns>
    public static IEnumerable<T> ReverseCollectionByFixedRangesOfElements<T>(IEnumerable<T> collection, int range)
    {
        if (collection == null)
        {
            throw new Exception("Не указана коллекция, которую необходимо перевернуть!");
        }

        if (range <= 0)
        {
            throw new Exception("Некорректно задан диапазон (диапазон должен быть больше нуля)!");
        }

        // Count() and ToArray() each enumerate the input, so it is read twice. An empty collection
        // passes this check and yields an empty array.
        if (collection.Count() % range != 0)
        {
            throw new Exception("Количество элементов в коллекции должно быть кратно диапазону!");
        }

        var elements = collection.ToArray();
        var newElements = new T[elements.Length];

        // Blocks are taken from the last one backwards, and the order inside each block is kept.
        // Example: 6 elements, range 2, gives i = 4, 2, 0, copied to 0, 2, 4: {5, 6, 3, 4, 1, 2}.
        for (var i = range * (elements.Length / range - 1); i >= 0; i -= range)
        {
            Array.Copy(elements, i, newElements, range * (elements.Length / range - 1) - i, range);
        }

        return newElements;
    }

    /// <summary>
    /// Создает двумерный массив из одномерного при условии переноса вниз(позиция крайнего абсциссы разделяется на кратное кол-ву элементов и увелич. циферку по оси ординат)
    /// </summary>
    /// <param name="oneDimensionalArray">Массив, который необходимо преобразовать</param>
    /// <param name="rowSize">Число элементов, после превышения которого будет перенос вниз</param>
    /// <example>Входные данные: {1, 2, 3, 4, 5, 6}, rowSize = 3 --> Входные данные: {1, 4}, {2, 5}, {3, 6} </example>
    /// <exception cref="Exception">Выбрасывается в случае, если не удалось создать двумерный массив</exception>
    /// <returns>Двумерный массив</returns>
    public static T[,] CreateTwoDimensionalArrayFromOneDimensionalArray<T>(T[] oneDimensionalArray, int rowSize)
    {
        if (oneDimensionalArray == null)
        {
            throw new Exception("Не указан массив, который необходимо преобразовать!");
        }

        // rowSize is tested first so a zero never reaches the modulo.
        if (rowSize <= 0 || oneDimensionalArray.Length % rowSize != 0)
        {
            throw new Exception("Некорректно задана длина горизонтального ряда!");
        }

        var columnSize = oneDimensionalArray.Length / rowSize;
        // The first dimension is rowSize, so element k goes to [k % rowSize, k / rowSize].
        // Example: {1..6} with rowSize 3 gives [0,0]=1, [0,1]=4, [2,1]=6.
        var twoDimensionalArray = new T[rowSize, columnSize];

        for (var columnIndex = 0; columnIndex < columnSize; columnIndex++)
        {
            for (var rowIndex = 0; rowIndex < rowSize; rowIndex++)
            {
                twoDimensionalArray[rowIndex, columnIndex] = oneDimensionalArray[rowIndex + columnIndex * rowSize];
            }
        }

        return twoDimensionalArray;
    }

    /// <summary>
    /// Создает одномерный массив из двумерного массива
    /// </summary>
    /// <param name="twoDimensionalArray">Массив, который необходимо преобразовать</param>
    /// <example>Входные данные: {1, 1}, {2, 2}, {3, 3} --> Входные данные: {1, 2, 3, 1, 2, 3} </example>
    /// <exception cref="Exception">Выбрасывается в случае если не удалось создать одномерный массив</exception>
    /// <returns>Одномерный массив</returns>
    public static T[] CreateOneDimensionalArrayFromTwoDimensionalArray<T>(T[,] twoDimensionalArray)
    {
        if (twoDimensionalArray == null)
        {
            throw new Exception("Не указан массив, который необходимо преобразовать!");
        }
        // This reverses the method above: [r, c] goes to r + c * GetLength(0). Example:
        // {1,1},{2,2},{3,3} gives {1, 2, 3, 1, 2, 3}.
        var oneDimensionalArray = new T[twoDimensionalArray.GetLength(1) * twoDimensionalArray.GetLength(0)];

        for (var columnIndex = 0; columnIndex < twoDimensionalArray.GetLength(1); columnIndex++)
        {
            for (var rowIndex = 0; rowIndex < twoDimensionalArray.GetLength(0); rowIndex++)
            {
                oneDimensionalArray[rowIndex + columnIndex * twoDimensionalArray.GetLength(0)] = twoDimensionalArray[rowIndex, columnIndex];
            }
        }

        return oneDimensionalArray;
    }
}
