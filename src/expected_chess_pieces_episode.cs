using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Episode step that lets its script take the expected pieces, plays the failed-try sound on a wrong
/// drop and finishes once every expected square holds a piece.
/// </summary>
public class expected_chess_pieces_episode : AbstractEpisode
{
    public List<ExpectedChessPiece> expectedChessPieces;
    public expected_chess_pieces_script expectedChessPiecesScript;
    public string failedTrySoundID;
    public visual_manager visualManager;

    // ---

    // Added as a bare (enabled) component; it waits for Coroutines.ProcessEpisode to enable it.
    private void Awake()
    {
        this.enabled = false;
    }

    // ---

    private void Start()
    {
        this.expectedChessPiecesScript.expectedChessPieces = this.expectedChessPieces;
        this.expectedChessPiecesScript.TrySucceeded += this.HandleTrySucceeded;
        this.expectedChessPiecesScript.TryFailed += this.HandleTryFailed;
    }

    // ---

    private void HandleTryFailed(object sender, EventArgs e)
    {
        this.visualManager.play(this.failedTrySoundID);
    }

    // ---

    private void HandleTrySucceeded(object sender, EventArgs e)
    {
        if (this.expectedChessPieces.Any(p => this.expectedChessPiecesScript.IsSquareExpectingChessPiece(p.position)))
        {
            return;
        }

        this.expectedChessPiecesScript.TrySucceeded -= this.HandleTrySucceeded;
        this.expectedChessPiecesScript.TryFailed -= this.HandleTryFailed;
        this.expectedChessPiecesScript.expectedChessPieces = new List<ExpectedChessPiece>();
        this.FinishEpisode();
    }
}
