using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts highlight sprite objects over board squares and removes them. Each sprite is recorded in
/// the board service's 2D array at [column, row] of its square.
/// </summary>
public class board_2D_sprite_highlights_service : MonoBehaviour
{
    //1. Проинициализировать.
    public board_2D_service boardService;

    //2. Интегрировать в новом проекте в логику работы с доской.
    public GameObject parentGameObjectForCreatedSquareHighlightSprites;

    // Метод выполняет добавление спрайтов подсветки для всех клеток игровой доски с использованием указанного префаба спрайта
    // (подсветка будет цвета указанного через префаб спрайта подсветки).
    public void HighlightAllSquaresWithSprites(GameObject highlightSpritePrefab)
    {
        // Every public method starts with this check. Without a board service it prints a message
        // and does nothing.
        if(!ValidateInputParameters()) return;

        // The board service picks the squares. This class only adds or replaces their sprites.
        AddHighlightSpriteForSquares(boardService.GetSquaresAsList(), highlightSpritePrefab);
    }

    // Метод выполняет добавление спрайтов подсветки для указанной строки игровой доски с использованием указанного префаба спрайта
    // (подсветка будет цвета указанного через префаб спрайта подсветки).
    public void HighlightRowWithSprites(uint rowID, GameObject highlightSpritePrefab)
    {
        if(!ValidateInputParameters()) return;

        AddHighlightSpriteForSquares(boardService.GetSquaresInRow(rowID), highlightSpritePrefab);
    }

    // Метод выполняет добавление спрайтов подсветки для указанной колонки игровой доски с использованием указанного префаба спрайта
    // (подсветка будет цвета указанного через префаб спрайта подсветки).
    public void HighlightColumnWithSprites(uint columnID, GameObject highlightSpritePrefab)
    {
        if(!ValidateInputParameters()) return;

        AddHighlightSpriteForSquares(boardService.GetSquaresInColumn(columnID), highlightSpritePrefab);
    }

    //Метод выполняет добавление спрайтов подсветки для указанной диагонали, лежащей в противоположных углах между указанными клетками,
    // с использованием указанного префаба спрайта
    // (подсветка будет цвета указанного через префаб спрайта подсветки).
    public void HighlightDiagonalWithSpritesByPositionsInChessNotation(string initialPosition, string finalPosition, GameObject highlightSpritePrefab)
    {
        if(!ValidateInputParameters()) return;

        // The board service works out the diagonal from the two opposite corner positions.
        AddHighlightSpriteForSquares(boardService.GetSquaresInDiagonalByPositionsInChessNotation(initialPosition, finalPosition), highlightSpritePrefab);
    }

    // Метод добавляет спрайта подсветки окрашивая клетку по La-Notation (x,y).
    public void HighlightSquareWithSprite(uint columnID, uint rowID, GameObject highlightSpritePrefab)
    {
        if(!ValidateInputParameters()) return;

        // A null square stops the call before anything is created.
        GameObject square = boardService.GetSquare(columnID, rowID);
        //Если по указанным координатам отсутствует клетка.
        if(square == null)
        {
            print("В указанной позиции отсутствует клетка игровой доски! Клетка подсвечена не будет!");
            return;
        }

        // A single square goes through the shared routine as a one-item list, so it gets the same
        // replacement and parenting rules.
        AddHighlightSpriteForSquares(new List<GameObject> { square }, highlightSpritePrefab);
    }

    // Метод добавляет подсветку окрашивая  клетку позиция которой указана стандартной шахматной нотации (Not-La-Notation).
    public void HighlightSquareWithSpriteByPositionInChessNotation(string position, GameObject highlightSpritePrefab)
    {
        if(!ValidateInputParameters()) return;

        //Если позиция указана некорректно.
        if(!BoardCoordinatesConverter.ValidatePositionInChessNotation(position))
        {
            print("Позиция клетки указана некорректно! Клетка подсвечена не будет!");
            return;
        }

        // Index 0 is the column and index 1 is the row, the same order GetSquare takes.
        uint[] coordinates = BoardCoordinatesConverter.ConvertToXYFormat(position);
        GameObject square = boardService.GetSquare(coordinates[0], coordinates[1]);
        //Если по указанным координатым отсутствует клетка.
        if(square == null)
        {
            print("В указанной позиции отсутствует клетка игровой доски! Клетка подсвечена не будет!");
            return;
        }

        AddHighlightSpriteForSquares(new List<GameObject> { square }, highlightSpritePrefab);
    }

    // Метод добавляет спрайты подсветки окрашивая клетки, позиции которых указаны стандартной шахматной нотации (Not-La-Notation).
    public void HighlightSquaresWithSpritesByPositionsInChessNotation(List<string> positions, GameObject highlightSpritePrefab)
    {
        if(!ValidateInputParameters()) return;

        List<GameObject> squares = new List<GameObject>();

        //Проходимся по всем позициям в шахматной нотакии.
        foreach(string positionInChessNotation in positions)
        {
            // An invalid position, or one with no square, is skipped with a message. The other
            // positions in the list are still highlighted.
            if(!BoardCoordinatesConverter.ValidatePositionInChessNotation(positionInChessNotation))
            {
                print("Позиция клетки указана некорректно! Клетка подсвечена не будет!");
            }
            else
            {
                uint[] coordinates = BoardCoordinatesConverter.ConvertToXYFormat(positionInChessNotation);
                GameObject square = boardService.GetSquare(coordinates[0], coordinates[1]);
                //Если по указанным координатам отсутствует клетка.
                if(square == null)
                    print("В указанной позиции отсутствует клетка игровой доски! Клетка подсвечена не будет!");
                else
                    squares.Add(square);
            }
        }

        AddHighlightSpriteForSquares(squares, highlightSpritePrefab);
    }

    //Метод удаляет весь список спрайтов подсветки у всех клеток игровой доски.
    public void RemoveSpriteHighlightForAllSquares()
    {
        if(!ValidateInputParameters()) return;

        // Destroys every highlight sprite the board service lists, whatever square it belongs to.
        RemoveHighlightSpriteForSquares(boardService.GetSquareHighlightSpritesAsList());
    }

    //Метод удаляет весь список спрайтов подсветки у всех клеток строки игровой доски.
    public void RemoveSpriteHighlightForRow(uint rowID)
    {
        if(!ValidateInputParameters()) return;

        RemoveHighlightSpriteForSquares(boardService.GetSquareHighlightSpritesInRow(rowID));
    }

    //Метод удаляет весь список спрайтов подсветки у всех клеток колонки игровой доски.
    public void RemoveSpriteHighlightForColumn(uint columnID)
    {
        if(!ValidateInputParameters()) return;

        RemoveHighlightSpriteForSquares(boardService.GetSquareHighlightSpritesInColumn(columnID));
    }

    //Метод удаляет весь список спрайтов подсветки у всех клеток диагонали игровой доски,
    // заданной через две клетки, расположенных в противоположных углах указанной диагонали.
    public void RemoveSpriteHighlightForDiagonalByPositionsInChessNotation(string initialPosition, string finalPosition)
    {
        if(!ValidateInputParameters()) return;

        RemoveHighlightSpriteForSquares(boardService.GetSquareHighlightSpritesInDiagonalByPositionsInChessNotation(initialPosition, finalPosition));
    }

    //Метод удаляет спрайт подсветки у клетки по указанным координатам (La-Notation).
    public void RemoveSpriteHighlightForSquare(uint columnID, uint rowID)
    {
        if(!ValidateInputParameters()) return;

        // A null result stops the call with a message, and nothing is destroyed.
        GameObject sprite = boardService.GetSquareHighlightSprite(columnID, rowID);
        //Если по указанным координатым отсутствует клетка.
        if(sprite == null)
        {
            print("В указанной позиции отсутствует клетка игровой доски! Невозможно изменить состояние подсветки цветом для клетки!");
            return;
        }

        RemoveHighlightSpriteForSquares(new List<GameObject> { sprite });
    }

    //Метод удаляет спрайт подсветки у клетки позиция которой указана стандартной шахматной нотации (Not-La-Notation).
    public void RemoveSpriteHighlightForSquareByPositionInChessNotation(string position)
    {
        if(!ValidateInputParameters()) return;

        //Если позиция указана некорректно.
        if(!BoardCoordinatesConverter.ValidatePositionInChessNotation(position))
        {
            print("Позиция клетки указана некорректно! Невозможно изменить состояние подсветки цветом для клетки!");
            return;
        }

        uint[] coordinates = BoardCoordinatesConverter.ConvertToXYFormat(position);
        GameObject sprite = boardService.GetSquareHighlightSprite(coordinates[0], coordinates[1]);
        //Если по указанным координатым отсутствует клетка.
        if(sprite == null)
        {
            print("В указанной позиции отсутствует клетка игровой доски! Невозможно изменить состояние подсветки цветом для клетки!");
            return;
        }

        RemoveHighlightSpriteForSquares(new List<GameObject> { sprite });
    }

    //Метод удаляет спрайты подсветки у клеток, позиции которых указаны стандартной шахматной нотации (Not-La-Notation).
    public void RemoveSpriteHighlightForSquaresByPositionsInChessNotation(List<string> positions)
    {
        // Unlike the adding variant, here one invalid position ends the whole call before any
        // sprite is destroyed.
        if(!ValidateInputParameters()) return;

        List<GameObject> sprites = new List<GameObject>();

        //Проходимся по всем позициям в шахматной нотакии.
        foreach(string positionInChessNotation in positions)
        {
            //Если позиция указана некорректно.
            if(!BoardCoordinatesConverter.ValidatePositionInChessNotation(positionInChessNotation))
            {
                print("Позиция клетки указана некорректно! Невозможно изменить состояние подсветки цветом для клетки!");
                return;
            }

            uint[] coordinates = BoardCoordinatesConverter.ConvertToXYFormat(positionInChessNotation);
            sprites.Add(boardService.GetSquareHighlightSprite(coordinates[0], coordinates[1]));
        }

        RemoveHighlightSpriteForSquares(sprites);
    }

	//Метод выполняет добавление спрайтов подсветки для указанных клеток
    //с использованием указанного префаба спрайта подсветки.
    private void AddHighlightSpriteForSquares(List<GameObject> squares, GameObject highlightSpritePrefab)
    {
        //Если отсутствует спрайт подсветки.
        if(highlightSpritePrefab == null)
        {
            // A null prefab stops the call before any square is touched.
            print("Отсутствует prefab подсветки!");
            return;
        }

        GameObject[,] squareHighlightSprites = boardService.GetSquareHighlightSprites();
        //Если массив игровых квадратов подсветки отсутствует.
        if(squareHighlightSprites == null)
        {
            print("Отсутствует коллекция спрайтов подсветки (squareHighlightSprites = null)!");
            return;
        }

        //Проходимся по всем игровым квадратам.
        foreach(GameObject square in squares)
        {
            // A square without this component or a SpriteRenderer ends the loop. Squares earlier
            // in the list keep their new sprites and later ones get none.
            board_2D_square squareData = square.GetComponent<board_2D_square>();
            //Если у игрового квадрата отсутствует скрипт "board_2D_square".
            if(squareData == null)
            {
                print("У квадрата доски отсутствует скрипт board_2D_square!");
                return;
            }

            SpriteRenderer spriteRenderer = square.GetComponent<SpriteRenderer>();
            //Если у игрового квадрата отсутствует компонент "SpriteRenderer".
            if(spriteRenderer == null)
            {
                print("У квадрата доски отсутствует компонент SpriteRenderer!");
                return;
            }

            // The array slot comes from the square's own position string, not from how the caller
            // found the square.
            uint[] squareCoordinates = BoardCoordinatesConverter.ConvertToXYFormat(squareData.position);
            //Если координаты клетки выходят за пределы коллекции спрайтов подсветки.
            if(squareCoordinates[0] >= squareHighlightSprites.GetLength(0) || squareCoordinates[1] >= squareHighlightSprites.GetLength(1))
            {
                print("Некорректная позиция для спрайта подсветки!");
                return;
            }

            //Если у клетки имеется подсвеченный спрайт.
            if(squareHighlightSprites[squareCoordinates[0], squareCoordinates[1]] != null)
            {
                //Удаляем имеющийся выделенный спрайт.
                Destroy(squareHighlightSprites[squareCoordinates[0], squareCoordinates[1]]);
            }

            //Добавляем спрайт подсветки для клетки.
            GameObject squareHighlightSprite = Instantiate(highlightSpritePrefab) as GameObject;
            // Centred on the square's rendered bounds. Z is forced to 0 whatever the square's
            // depth.
            squareHighlightSprite.transform.position = new Vector3(spriteRenderer.bounds.center.x, spriteRenderer.bounds.center.y, 0);
            // Reparented only when a parent is set. Otherwise the sprite stays at the scene root.
            if(parentGameObjectForCreatedSquareHighlightSprites != null)
            {
                TransformService.MoveGameObjectIntoAnotherAsChildPlusParentOffset(squareHighlightSprite, parentGameObjectForCreatedSquareHighlightSprites, false);
            }

            // Recording the sprite lets later replace and remove calls find it.
            squareHighlightSprites[squareCoordinates[0], squareCoordinates[1]] = squareHighlightSprite;
        }
    }

	//Метод выполняет удаление спрайтов подсветки у тех клеток, спрайты которых были указаны через входные параметры.
    private void RemoveHighlightSpriteForSquares(List<GameObject> squareHighlightSprites)
    {
        // Unity's Destroy takes effect at the end of the frame, so these objects still exist until
        // then.
        foreach(GameObject sprite in squareHighlightSprites)
        {
            Destroy(sprite);
        }
    }

    //Метод выполняет проверку входных параметров.
    private bool ValidateInputParameters()
    {
        //Если отсутствует ссылка на скрипт, управляющий игровой доской.
        if(boardService == null)
        {
            print("Отсутствует ссылка на скрипт, управляющий игровой доской!");
            return false;
        }

        return true;
    }
}
