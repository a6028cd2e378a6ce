/*
 * Checks the sliding-tile scene through the board that "show" prints, with one character per cell.
 * Board turns that printout into a nine-character string. Solution searches breadth first from it
 * to the solved board and returns the tiles to click, and Solve feeds those clicks to the game.
 * The tests cover single moves, whether twelve seeded deals are solvable, and the clock with the
 * best time saved under "bestTime".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    /// <summary>The board as the screen shows it: nine cells row by row, '_' for the blank.</summary>
    static string Board()
    {
        string shown = Play.Run("show");
        // Takes the three lines after "board" and drops the spaces, giving nine cells, for example
        // "1234567_8".
        return string.Concat(shown.Substring(shown.IndexOf("board\n")).Split('\n').Skip(1).Take(3)).Replace(" ", "");
    }

    /// <summary>The tiles to click, in order, to reach 1 to 8 with the blank last (breadth first).</summary>
    static List<char> Solution(string board)
    {
        // Maps each board reached to the board it came from. The start maps to null, which ends
        // the walk back.
        Dictionary<string, string> from = new Dictionary<string, string> { { board, null } };
        Queue<string> queue = new Queue<string>(new[] { board });
        while (queue.Count > 0)
        {
            string b = queue.Dequeue();
            if (b == "12345678_")
            {
                List<char> clicks = new List<char>();
                for (; from[b] != null; b = from[b])
                    clicks.Insert(0, from[b][b.IndexOf('_')]);
                return clicks;
            }
            int blank = b.IndexOf('_');
            // Up and down are ±3 and are dropped by the range check. Left and right are replaced
            // by -1 in the first and last columns, so the blank never wraps between rows.
            foreach (int cell in new[] { blank - 3, blank + 3, blank % 3 > 0 ? blank - 1 : -1, blank % 3 < 2 ? blank + 1 : -1 })
            {
                if (cell < 0 || cell > 8)
                    continue;
                char[] next = b.ToCharArray();
                next[blank] = next[cell];
                next[cell] = '_';
                string n = new string(next);
                if (!from.ContainsKey(n))
                {
                    from[n] = b;
                    queue.Enqueue(n);
                }
            }
        }
        // Reached only when no move sequence leads to the solved board. At most 9! / 2 = 181440
        // boards are visited before that.
        return null;
    }

    static string Solve()
    {
        return Play.Run(Solution(Board()).Select(tile => "click tile " + tile).ToArray());
    }

    [Fact]
    public void ATileBesideTheBlankMovesIntoItAndAnyOtherStays()
    {
        Play.Fresh("Puzzle");
        string board = Board();
        int blank = board.IndexOf('_');
        // Takes the tile above the blank, or the one below when the blank is in the top row. Both
        // are one step away.
        char beside = board[blank >= 3 ? blank - 3 : blank + 3];
        // The first tile whose row distance plus column distance from the blank is more than 1, so
        // it cannot slide.
        char far = board.First(c => c != '_' && Math.Abs(board.IndexOf(c) / 3 - blank / 3) + Math.Abs(board.IndexOf(c) % 3 - blank % 3) > 1);

        Play.Run("click tile " + far);
        Assert.Equal(board, Board());
        Play.Run("click tile " + beside);
        // Swaps the moved tile and the blank in the expected string, with '#' held in between.
        Assert.Equal(board.Replace(beside, '#').Replace('_', beside).Replace('#', '_'), Board());
    }

    [Fact]
    public void EveryDealCanBeSolved()
    {
        for (int seed = 0; seed < 12; seed++)
        {
            Play.Fresh("Puzzle", seed);
            Assert.NotNull(Solution(Board()));
        }
    }

    [Fact]
    public void SolvingStopsTheClockAndKeepsTheBestTimeForTheNextStart()
    {
        Play.Fresh("Puzzle");
        // With nothing saved, the best time reads "no succeed".
        Assert.Contains("txtBest: no succeed", Play.Run("show"));
        Play.Run("wait 3");
        Solve();
        string stopped = PtManager.Instance.txtCurrent.text;
        Play.Run("wait 1");
        Assert.Equal(stopped, PtManager.Instance.txtCurrent.text);
        float best = PlayerPrefs.GetFloat("bestTime");
        // The saved best time, turned back into text, has to match the stopped clock text exactly.
        Assert.Equal(stopped, best.ToString());

        // A slower solve stops the clock too, and leaves the best time as it was.
        Play.Restart("Puzzle", 2);
        Assert.Contains("txtBest: " + best, Play.Run("show"));
        Play.Run("wait 6");
        Solve();
        string slower = PtManager.Instance.txtCurrent.text;
        Play.Run("wait 1");
        Assert.Equal(slower, PtManager.Instance.txtCurrent.text);
        Assert.Equal(best, PlayerPrefs.GetFloat("bestTime"));
    }
}
