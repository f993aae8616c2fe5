/*
 * Builds the stage grid when its object awakes. It reads the stage number from the stageSave
 * object, picks one of the two maps, and turns each digit into a cell value in arr[x, y]. For
 * every 1 or 5 it places a clone of the wall or tree prototype at that cell. The example's Screen
 * reads arr afterwards to draw the map.
 */
using UnityEngine;

public class mapMade : MonoBehaviour
{
    public GameObject wall;
    public GameObject tree;
    public int[,] arr;

    // 스테이지 지도: 한 줄이 y, 한 글자가 x (0 땅, 1 벽, 2 자동차, 3 수박, 4 아이스크림, 5 나무)
    private string[][] maps =
    {
        new string[]
        {
            "03041111111",
            "00205111111",
            "11311111111",
            "11431111111",
            "11111111111",
            "11111111111",
            "11111111111",
            "11111111111",
            "11111111111",
            "11111111111",
            "11111111111"
        },
        new string[]
        {
            "00300204005",
            "15110111501",
            "40020430031",
            "01510115101",
            "03034000201",
            "11110151111",
            "30020004035",
            "11111111111",
            "11111111111",
            "11111111111",
            "11111111111"
        }
    };

    // Awake is called before manMove.Start reads arr
    void Awake()
    {
        int stage = GameObject.Find("stageSave").GetComponent<stageSave>().stage;
        // Stage 1 takes the first map, stage 2 the second, and stage 3 the first again; a stage of
        // 0 or less gives a negative index and throws.
        string[] map = maps[(stage - 1) % maps.Length];
        arr = new int[11, 11];
        for (int i = 0; i < 11; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                // A map row is a y, so the digit at map[j][i] lands in arr[x = i, y = j].
                arr[i, j] = map[j][i] - '0';
                if (arr[i, j] == 1 || arr[i, j] == 5)//벽이나 나무인 경우
                {
                    GameObject block = Instantiate(arr[i, j] == 1 ? wall : tree);
                    // Cells are about one unit apart, with y growing downwards: cell (0, 2) goes
                    // to (-6.63, 2.46, 1).
                    block.transform.position = new Vector3(-6.63f + 1.018f * i, 4.5f - 1.02f * j, 1f);
                }
            }
        }
    }
}
