using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Explains a move refused by move_pieces_service for one piece type: the first checker that
/// matches plays its sound and runs its action; if none matches, the default sound plays.
/// </summary>
public abstract class abstract_invalid_move_handler : MonoBehaviour
{
    public class Checker
    {
        public readonly Func<move_pieces_service.MoveEventArgs, bool> check;
        public readonly string sound;
        public readonly Action<move_pieces_service.MoveEventArgs> action;

        public Checker(Func<move_pieces_service.MoveEventArgs, bool> check, string sound, Action<move_pieces_service.MoveEventArgs> action = null)
        {
            this.check = check;
            this.sound = sound;
            this.action = action;
        }
    }

    // ---

    [SerializeField] private move_pieces_service moveService;
    [SerializeField] private visual_manager visualManager;

    private List<Checker> checkers;

    // ---

    protected abstract List<Checker> CreateCheckers();

    protected abstract chess_piece.Types GetPieceType();

    protected abstract string GetDefaultSound();

    // ---

    protected virtual void Start()
    {
        this.checkers = this.CreateCheckers();
        this.moveService.MoveRejected += this.HandleMoveRejected;
    }

    // ---

    private void HandleMoveRejected(object sender, move_pieces_service.MoveEventArgs e)
    {
        if (e.Piece.type != this.GetPieceType())
        {
            return;
        }

        Checker checker = this.checkers.FirstOrDefault(c => c.check(e));
        if (checker == null)
        {
            this.visualManager.play(this.GetDefaultSound());
            return;
        }

        this.visualManager.play(checker.sound);
        if (checker.action != null)
        {
            checker.action(e);
        }
    }

    // ---

    // True when the move goes straight or diagonally in one of the directions, seen from the
    // moved piece's side.
    protected bool IsMoveInDirections(move_pieces_service.MoveEventArgs e, params Directions[] directions)
    {
        return directions.Any(direction => this.CheckMove(e, direction, distance => true));
    }

    // ---

    // Runs the distance test only when the move goes in the direction, seen from the moved
    // piece's side; otherwise false.
    protected bool CheckMove(move_pieces_service.MoveEventArgs e, Directions direction, Func<int, bool> distanceCheck)
    {
        // White moves towards row 0; for black the board is seen turned round.
        int side = e.Piece.color == chess_piece.Colors.White ? 1 : -1;
        int east = ((int)e.To.X - (int)e.From.X) * side;
        int north = ((int)e.From.Y - (int)e.To.Y) * side;

        Directions moveDirection;
        if (east == 0 && north == 0 || east != 0 && north != 0 && Math.Abs(east) != Math.Abs(north))
        {
            return false;
        }
        else if (east == 0)
        {
            moveDirection = north > 0 ? Directions.N : Directions.S;
        }
        else if (north == 0)
        {
            moveDirection = east > 0 ? Directions.E : Directions.W;
        }
        else if (north > 0)
        {
            moveDirection = east > 0 ? Directions.NE : Directions.NW;
        }
        else
        {
            moveDirection = east > 0 ? Directions.SE : Directions.SW;
        }

        return moveDirection == direction && distanceCheck(Math.Max(Math.Abs(east), Math.Abs(north)));
    }
}
