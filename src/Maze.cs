/*
 * Builds a random maze by depth-first carving from the centre cell, storing each cell as a set of
 * wall bits. Each attempt restarts with every wall in place. When carving reaches corner [0,0],
 * the recursion depth is checked against the difficulty, and an out-of-range depth aborts and
 * repeats the whole attempt. For HARD it also sets MazeGame's time limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Maze : MonoBehaviour {
    public int width = 6;
    public int height = 6;
    public int maxEasyCells = 7;
    public int minHardCells = 15;
    public MazeGame _game;
    /// <summary>
    /// Each direction is FULL with one wall bit cleared, so ANDing it into a cell removes that
    /// wall: UP 13 clears TOP_WALL 2, DOWN 7 clears DOWN_WALL 8, LEFT 14 clears LEFT_WALL 1 and
    /// RIGHT 11 clears RIGHT_WALL 4.
    /// </summary>
    public static int UP = 13;
    public static int DOWN = 7;
    public static int LEFT = 14;
    public static int RIGHT = 11;
    public static int LEFT_WALL = 1;
    public static int TOP_WALL = 2;
    public static int RIGHT_WALL = 4;
    public static int DOWN_WALL = 8;
    public static int FULL = 15;
    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
    int[] possibleDirections = new int[] { UP, DOWN, LEFT, RIGHT };
    Dictionary<int, int> opposite = new Dictionary<int, int>() { { UP, DOWN }, { DOWN, UP }, { LEFT, RIGHT }, { RIGHT, LEFT } };
    Dictionary<int, int> dx = new Dictionary<int, int>() { { UP, 0 }, { DOWN, 0 }, { LEFT, -1 }, { RIGHT, 1 } };
    /// <summary>
    /// UP decreases y, so row 0 is the top row.
    /// </summary>
    Dictionary<int, int> dy = new Dictionary<int, int>() { { UP, -1 }, { DOWN, 1 }, { LEFT, 0 }, { RIGHT, 0 } };
    public int[,] maze;

    private bool abortMaze = false;

    public void GenerateMaze() {
        maze = new int[width, height];
        do {
            abortMaze = false;
            for (int i = 0; i < width; i++) {
                for (int j = 0; j < height; j++) {
                    maze[i, j] = Maze.FULL;
                }
            }
            // Carving starts at the centre, which is (3,3) for a 6x6 maze.
            CarveFrom(width / 2, height / 2, 0);
        } while (abortMaze);
    }

    /// <summary>
    /// Shuffles the four directions by redrawing repeats. This relies on the array starting as
    /// zeros, which is never a direction value.
    /// </summary>
    private int[] getRandomDirections() {
        int[] directions = new int[4];
        for (int i = 0; i < 4; ++i) {
            int dir;
            do {
                dir = possibleDirections[Random.Range(0, 4)];
            }
            while (System.Array.IndexOf(directions, dir) != -1);
            directions[i] = dir;
        }
        return directions;
    }

    /// <summary>
    /// A cell still equal to FULL has not been visited, because carving into or out of a cell
    /// always clears one of its walls.
    /// </summary>
    private bool unprocessedCell(int x, int y) {
        return (x >= 0 && x < width && y >= 0 && y < height && maze[x, y] == FULL);
    }

    private void CarveFrom(int x, int y, int depth) {

        int[] directions = getRandomDirections();
        foreach (int dir in directions) {
            // Once abortMaze is set, each open recursion level returns at its next direction,
            // unwinding the attempt.
            if (abortMaze) {
                return;
            }
            int nx = x + dx[dir];
            int ny = y + dy[dir];

            if (unprocessedCell(nx, ny)) {
                // Both sides of the shared wall are cleared: moving RIGHT clears this cell's right
                // wall and, through opposite, the neighbour's left wall.
                maze[x, y] &= dir;
                maze[nx, ny] &= opposite[dir];
                // Reaching the start corner [0,0]: depth is the recursion depth from the centre,
                // used as the path length.
                if (nx == 0 && ny == 0) {
                    switch (difficulty) {
                        case MiniGame.Difficulty.HARD:
                            if (Game.instance._difficultyManager.isExperLevel) {
                                _game.timeLimit = _game.expertTime;
                            }
                            else {
                                _game.timeLimit = _game.normalTime;
                            }
                            // Example: with minHardCells 15, reaching [0,0] at depth 12 aborts the
                            // attempt. EASY aborts above maxEasyCells, and MEDIUM accepts any
                            // depth.
                            if (depth < minHardCells) {
                                abortMaze = true;
                            }

                            break;
                        case MiniGame.Difficulty.EASY:
                            if (depth > maxEasyCells) {
                                abortMaze = true;
                            }
                            break;

                        default:
                            abortMaze = false;

                            break;
                    }
                }
                CarveFrom(nx, ny, depth + 1);
            }
        }
    }
}
