/*
 * Drives the game through game.Play with the same words a player types, then checks the printed
 * screen, the man's fields, the placed objects and how many times each sound was printed. The
 * constructor runs before each test: it sends console output into a fresh StringWriter and calls
 * game.Begin, which clears the engine. Because of this, every test starts at the title with an
 * empty log, and the sounds it counts are only its own.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test for each thing the game does, played from the example's start with its words.
// Main's first frame starts the thirst at 99; it falls again every 50 frames, and a word of
// an arrow takes 31 frames.
public class jobs
{
    /// <summary>
    /// From (0,0), the man eats the watermelon at (1,0) and the ice cream at (3,0) and doubles
    /// back. He then pushes the car from (2,1) to (3,1) and eats the items at (2,2), (2,3) and
    /// (3,3), all five on stage one.
    /// </summary>
    const string clearStageOne = "right right right left left down right down down right";
    StringWriter console = new StringWriter();

    public jobs()
    {
        Console.SetOut(console);
        game.Begin();
    }

    static manMove man => GameObject.Find("man").GetComponent<manMove>();

    /// <summary>
    /// This uses the same formula as mapMade's placement, so a position checked against it proves
    /// the object stands on that cell.
    /// </summary>
    static Vector3 Cell(int x, int y) => new Vector3(-6.63f + 1.018f * x, 4.5f - 1.02f * y, 1f);

    /// <summary>
    /// The count comes from the "♪ name" lines that AudioSource.Play writes into the captured
    /// console.
    /// </summary>
    int Played(string sound) => Regex.Matches(console.ToString(), "♪ " + sound).Count;

    [Fact]
    public void SpaceOnTheTitleStartsStageOne()
    {
        // jump is not a known word, so the word list is printed and the title stays.
        game.Play("jump");
        Assert.Contains(game.words, console.ToString());
        Assert.Equal("Press space to start.", game.Screen());
        game.Play("space");
        Assert.StartsWith("Stage 1\nMW.I###", game.Screen());
    }

    [Fact]
    public void MainBuildsTheStageMap()
    {
        game.Play("space");
        // The screen's first line is the stage, so items 1 to 5 are grid rows y0 to y4; in row y0,
        // M covers the empty start cell.
        Assert.Equal(new[] { "MW.I#######", "..C.T######", "##W########", "##IW#######", "###########" }, game.Screen().Split('\n')[1..6]);
        Assert.Contains("items 5", game.Screen());
        Assert.Equal(5, man.itemMax);
        Assert.Equal(Cell(0, 2), GameObject.Find("wall(Clone)").transform.position);
        Assert.Equal(Cell(4, 1), GameObject.Find("tree(Clone)").transform.position);
        Assert.Equal(Cell(2, 1), man.obj[2, 1].transform.position);
        Assert.Equal("watermelon(Clone)", man.itemObj[1, 0].name);
        Assert.Equal(Cell(3, 0), man.itemObj[3, 0].transform.position);
        Assert.Equal("ice cream(Clone)", man.itemObj[3, 0].name);
    }

    [Fact]
    public void ArrowsWalkOneCellUntilAWallOrTheEdge()
    {
        game.Play("space down");
        Assert.Equal((0, 1, 98), (man.GridX, man.GridY, man.thirty));
        game.Play("down left");
        Assert.Equal((0, 1), (man.GridX, man.GridY));
        game.Play("right");
        // Facing right shows as localScale.x -1, and facing left as 1.
        Assert.Equal((1, 1, -1f), (man.GridX, man.GridY, man.transform.localScale.x));
        Assert.Equal(Cell(1, 1).x, man.transform.position.x, 0.001f);
        game.Play("left");
        Assert.Equal((0, 1, 1f), (man.GridX, man.GridY, man.transform.localScale.x));
        // Three moves succeed; the down into the wall at (0,2) and the left past the edge make no
        // footstep.
        Assert.Equal(3, Played("footstep"));
    }

    [Fact]
    public void WalkingIntoACarPushesItOnlyOntoAFreeCell()
    {
        game.Play("space down right right");
        Assert.Equal((2, 1), (man.GridX, man.GridY));
        // The car's value and its object both move from (2,1) to (3,1).
        Assert.Equal((0, 2), (man.arr[2, 1], man.arr[3, 1]));
        Assert.Equal(Cell(3, 1), man.obj[3, 1].transform.position);
        Assert.Null(man.obj[2, 1]);
        Assert.Equal(99 - 1 - 3 - 3, man.thirty); // a second, three steps and a push
        // A second push would move the car onto the tree at (4,1), which is not free, so neither
        // the man nor the car moves.
        game.Play("right");
        Assert.Equal((2, 1, 2), (man.GridX, man.GridY, man.arr[3, 1]));
        Assert.Equal(1, Played("car pushed"));
    }

    [Fact]
    public void SteppingOnAnItemEatsIt()
    {
        game.Play("space right");
        Assert.Equal((1, 0, 100), (man.waterMelonCount, man.arr[1, 0], man.thirty));
        Assert.NotSame(man.itemObj[1, 0], GameObject.Find("watermelon(Clone)"));
        game.Play("right right");
        Assert.Equal((1, 0, 100), (man.iceCount, man.arr[3, 0], man.thirty));
        Assert.Equal((1, 1), (Played("watermelon eaten"), Played("ice cream eaten")));
    }

    [Fact]
    public void ThirstFallsEachSecondAndTheGaugeShowsIt()
    {
        // 1.1 seconds is 55 frames.
        game.Play("space wait 1.1");
        Assert.Equal(98, man.thirty);
        Assert.Contains("thirst 98  gauge 0.98", game.Screen());
        // A wait with no number prints the word list and runs no frames, so the thirst stays the
        // same.
        game.Play("wait");
        Assert.Contains(game.words, console.ToString());
        Assert.Equal(98, man.thirty);
    }

    [Fact]
    public void TheSoupFillsWithTheItemsEaten()
    {
        game.Play("space");
        string pictures = "";
        foreach (string word in clearStageOne.Split(' '))
        {
            game.Play(word);
            pictures += Regex.Match(game.Screen(), "soup picture (\\w+)").Groups[1].Value + " ";
        }
        Assert.Equal("none none 1 1 1 1 1 2 3 4 ", pictures);
    }

    [Fact]
    public void AtNoThirstTheManDiesAndSpaceRetries()
    {
        // 100 seconds is 5000 frames, far more than the thirst lasts, so the down that follows
        // does not move the man.
        game.Play("space wait 100 down");
        Assert.True(man.GetComponent<Animator>().GetBool("dieTrue"));
        Assert.Equal((0, 0), (man.GridX, man.GridY));
        Assert.Contains("reStage shown", game.Screen());
        Assert.Equal(1, Played("died"));
        game.Play("space");
        Assert.StartsWith("Stage 1\nMW.I###", game.Screen());
        Assert.Contains("thirst 99", game.Screen());
        Assert.Contains("reStage hidden", game.Screen());
    }

    [Fact]
    public void AClearedStageShowsTheEndAndSpaceGoesOn()
    {
        game.Play("space space");
        Assert.Contains("nextStage hidden", game.Screen());
        game.Play(clearStageOne);
        Assert.Contains("nextStage shown  reStage hidden  end pictures 2", game.Screen());
        // Another 25 frames shows one more end picture, and each picture shown has printed one
        // score sound.
        game.Play("wait 0.5");
        Assert.EndsWith("end pictures 3", game.Screen());
        Assert.Equal(3, Played("score"));
        game.Play("space");
        // Row y0 of the second map, "00300204005", prints as M.W..C.I..T; that map holds 12
        // watermelons and ice creams, which matches itemMax.
        Assert.StartsWith("Stage 2\nM.W..C.I..T", game.Screen());
        Assert.Equal(12, man.itemMax);
    }

    [Fact]
    public void RRestartsTheStageAndTGoesBackToTheTitle()
    {
        game.Play("space right");
        // Setting the stage directly makes the reload started by r build the second map, since
        // mapMade reads the stage in Awake.
        GameObject.Find("stageSave").GetComponent<stageSave>().stage = 2;
        game.Play("r");
        Assert.StartsWith("Stage 2\nM.W..C.I..T", game.Screen());
        Assert.Equal((0, 99), (man.waterMelonCount, man.thirty));
        game.Play("t");
        Assert.Equal("Press space to start.", game.Screen());
        game.Play("space");
        Assert.StartsWith("Stage 1\nMW.I###", game.Screen());
    }
}
