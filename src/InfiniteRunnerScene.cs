/*
 * Runs the endless runner. It keeps a chain of three obstacle prefabs ahead of the player,
 * spawning each one where the previous one says the next should go. Once the player is well past
 * the leftmost obstacle, that obstacle is removed. Each removal counts as a passed obstacle and
 * raises a 0–100 difficulty, which shifts random picks away from empty and decorative pieces
 * toward easy, medium and hard obstacles. At start the scene also picks one of four color themes
 * at random and applies it to the background and tree layers. Start must create the first
 * obstacles before Update reads mostLeftObstacle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class InfiniteRunnerScene : MonoBehaviour, ISceneManager
{
    public GameObject helpPopup;

    [Header("Color Themes")]
    public Color blueTheme;
    public Color redTheme;
    public Color orangeTheme;
    public Color greenTheme;

    public SpriteRenderer backgroundPart1;
    public SpriteRenderer backgroundPart2;
    public SpriteRenderer backgroundPart3;

    /// <summary>
    /// The close and mid tree layers both receive the same selected trees sprite; the far and very
    /// far layers each get their own.
    /// </summary>
    public List<SpriteRenderer> treesClose;
    public List<SpriteRenderer> trees;
    public List<SpriteRenderer> treesFar;
    public List<SpriteRenderer> treesVeryFar;


    [Header("Blue Theme")]
    public Sprite trees_blue;
    public Sprite treesFar_blue;
    public Sprite treesVeryFar_blue;

    [Header("Red Theme")]
    public Sprite trees_red;
    public Sprite treesFar_red;
    public Sprite treesVeryFar_red;

    [Header("Orange Theme")]
    public Sprite trees_orange;
    public Sprite treesFar_orange;
    public Sprite treesVeryFar_orange;

    [Header("Green Theme")]
    public Sprite trees_green;
    public Sprite treesFar_green;
    public Sprite treesVeryFar_green;

    [Header("Obstacles")]
    public Transform obstacleCreationPoint;
    public GameObject obstacleEmpty;
    public List<GameObject> obstaclesDeco;
    public List<GameObject> obstaclesEasy;
    public List<GameObject> obstaclesMedium;
    public List<GameObject> obstaclesHard;

    [Header("Prefabs")]
    public GameObject coinPrefab;
    public GameObject energyPrefab;

    private int runningDistance;
    private int maxRunningDistance;

    // number of obstacles which are passed with/losed with
    private int passedObstacleIndex = 0;

    // number of obstacles created and accessible on the scene
    private int actualObstaclesCount = 0;

    private GameObject mostLeftObstacle;
    /// <summary>
    /// Index into actualObstacles, which only grows; entries before this index are obstacles that
    /// were already destroyed.
    /// </summary>
    private int mostLeftObstacleIndex = 0;
    private List<GameObject> actualObstacles;


    // after this number of obstacles is created and passed,
    // user reaches the hardest game difficulty ( measured in %)
    private int hardestDifficultyReachAfterObstaclesCount = 40;

    // max number of obstacles accessible on the scene == actual estimated obstacles
    private const int COUNT_OF_OBSTACLES = 3;

    private RunnerController playerMovement;

    private Color selectedColor;
    private Enums.BackgroundTheme selectedThemeColor;
    private bool themeSelected = false;

    private Sprite selectedTrees;
    private Sprite selectedTreesFar;
    private Sprite selectedTreesVeryFar;


    void Start()
    {
        GameManager.getInstance().setGameState(Enums.GameState.INFINITE_RUNNER);
        // The player must carry the "HorsePlayer" tag and a RunnerController, whose x position the
        // in-view check compares against.
        GameObject playerGO = GameObject.FindGameObjectWithTag("HorsePlayer");
        playerMovement = playerGO.GetComponent<RunnerController>();

        actualObstacles = new List<GameObject>();
        mostLeftObstacle = null;

        // Creates the first three obstacles at difficulty 0, since none has been passed yet.
        createNextObstacles();

        // The theme must be chosen before updateColors reads the selected sprites and color.
        getThemeColor();
        updateColors();
    }

    /// <summary>
    /// Runner mode sets no coin threshold for five stars and returns 0.
    /// </summary>
    public int getMinEarnedCoinsFor5Stars()
    {
        return 0;
    }

    private void updateColors()
    {
        // Stores the theme on GameDataManager, then tints the three background parts and swaps the
        // sprite on every tree layer.
        GameDataManager.getInstance().setActualColor(selectedThemeColor);

        backgroundPart1.color = selectedColor;
        backgroundPart2.color = selectedColor;
        backgroundPart3.color = selectedColor;

        foreach (SpriteRenderer spriteRenderer in treesClose)
        {
            spriteRenderer.sprite = selectedTrees;
        }

        foreach (SpriteRenderer spriteRenderer in trees)
        {
            spriteRenderer.sprite = selectedTrees;
        }

        foreach (SpriteRenderer spriteRenderer in treesFar)
        {
            spriteRenderer.sprite = selectedTreesFar;
        }

        foreach (SpriteRenderer spriteRenderer in treesVeryFar)
        {
            spriteRenderer.sprite = selectedTreesVeryFar;
        }
    }

    /// <summary>
    /// Picks a theme on the first call only; every later call returns the same theme. Random.Range
    /// with int bounds (0, 4) yields 0 to 3, one value per case.
    /// </summary>
    public Enums.BackgroundTheme getThemeColor()
    {
        if (!themeSelected)
        {
            themeSelected = true;


            int randomIndex = Random.Range(0, 4);

            switch (randomIndex)
            {
                case 0:
                    selectedThemeColor = Enums.BackgroundTheme.Blue;
                    selectedColor = blueTheme;
                    selectedTrees = trees_blue;
                    selectedTreesFar = treesFar_blue;
                    selectedTreesVeryFar = treesVeryFar_blue;
                    break;
                case 1:
                    selectedThemeColor = Enums.BackgroundTheme.Red;
                    selectedColor = redTheme;
                    selectedTrees = trees_red;
                    selectedTreesFar = treesFar_red;
                    selectedTreesVeryFar = treesVeryFar_red;
                    break;
                case 2:
                    selectedThemeColor = Enums.BackgroundTheme.Orange;
                    selectedColor = orangeTheme;
                    selectedTrees = trees_orange;
                    selectedTreesFar = treesFar_orange;
                    selectedTreesVeryFar = treesVeryFar_orange;
                    break;
                case 3:
                    selectedThemeColor = Enums.BackgroundTheme.Green;
                    selectedColor = greenTheme;
                    selectedTrees = trees_green;
                    selectedTreesFar = treesFar_green;
                    selectedTreesVeryFar = treesVeryFar_green;
                    break;


            }
        }
        return selectedThemeColor;
    }



    /// <summary>
    /// At most one obstacle is removed per frame, and the refill then brings the count back to
    /// three.
    /// </summary>
    void Update()
    {
        if (!isMostLeftObstacleInView())
        {
            removeMostLeftObstacle();
            createNextObstacles();
        }
    }

    /// <summary>
    /// Example: after 10 passed obstacles, 10 / 40 * 100 = 25; after 60, the result of 150 is
    /// capped to 100. Float division keeps the fraction until the final truncation to int.
    /// </summary>
    public int getActualDifficulty()
    {
        float currentObstaclesPassed = passedObstacleIndex;
        float hardestDifficultyObstaclesPassed = hardestDifficultyReachAfterObstaclesCount;

        float actualDifficulty = (currentObstaclesPassed / hardestDifficultyObstaclesPassed) * 100;
        if (actualDifficulty > 100)
        {
            actualDifficulty = 100;
        }

        return (int)actualDifficulty;
    }

    private void createNextObstacles()
    {
        // All obstacles created in one batch share the same difficulty, since passedObstacleIndex
        // changes only when an obstacle is removed.
        while (actualObstaclesCount < COUNT_OF_OBSTACLES)
        {
            Enums.RunnerObstacleDifficulty nextObstacleDificulty = getNextObstacleDifficulty(getActualDifficulty());
            GameObject obstacle = getRandomObstacle(nextObstacleDificulty);
            // Spawned at the shared creation point, which is then moved to the new obstacle's own
            // next-creation point, so the pieces join end to end.
            GameObject nextObstacleGO = Instantiate(obstacle, obstacleCreationPoint.position, obstacleCreationPoint.rotation);

            IRunnerObstacle nextObstacle = (IRunnerObstacle)nextObstacleGO.GetComponent(typeof(IRunnerObstacle));

            actualObstacles.Add(nextObstacleGO);

            // Only the very first spawn sets this; later leftmost obstacles are chosen by
            // removeMostLeftObstacle.
            if (mostLeftObstacle == null)
            {
                mostLeftObstacle = nextObstacleGO;
            }

            // create next of floor for to place for random obstacle
            obstacleCreationPoint.position = nextObstacle.getNextObstacleCreationPoint().position;

            actualObstaclesCount++;
        }

    }

    private bool isMostLeftObstacleInView()
    {
        bool result = true;
        IRunnerObstacle leftObstacle = (IRunnerObstacle)mostLeftObstacle.GetComponent(typeof(IRunnerObstacle));
        Transform obstacleTransform = leftObstacle.getLastVisiblePart();

        // The player must be more than 6 units to the right of the obstacle's last visible part.
        // For example, a last part at x 20 stays in view until the player passes x 26.
        if (playerMovement.transform.position.x > obstacleTransform.position.x + 6)
        {
            result = false;
        }

        return result;
    }

    private void removeMostLeftObstacle()
    {
        if (mostLeftObstacle == null)
        {
            return;
        }

        mostLeftObstacle.GetComponent<RunnerObstacle>().SafeDestroy(); ;
        actualObstaclesCount--;
        // The list entry is kept, and advancing this index makes the next obstacle in spawn order
        // the leftmost.
        mostLeftObstacleIndex++;
        passedObstacleIndex++;
        // This entry exists because the chain holds three spawned obstacles whenever one is
        // removed.
        mostLeftObstacle = actualObstacles[mostLeftObstacleIndex];
    }

    /// <summary>
    /// Each tier is tested in turn against a fresh roll of 0–99, so a probability p passes with a
    /// chance of p%. At difficulty 0, hard and medium are 0%, easy is 50%, decoration takes half of
    /// the rest (25%) and empty the last 25%. At difficulty 100, hard wins 74% of the time and
    /// medium wins 80% of the remaining 26%.
    /// </summary>
    private Enums.RunnerObstacleDifficulty getNextObstacleDifficulty(int difficulty)
    {
        if (getProbabilityByType(Enums.RunnerObstacleDifficulty.Hard, difficulty) > Random.Range(0, 100))
        {
            return Enums.RunnerObstacleDifficulty.Hard;

        }
        else if (getProbabilityByType(Enums.RunnerObstacleDifficulty.Meduim, difficulty) > Random.Range(0, 100))
        {
            return Enums.RunnerObstacleDifficulty.Meduim;

        }
        else if (getProbabilityByType(Enums.RunnerObstacleDifficulty.Easy, difficulty) > Random.Range(0, 100))
        {
            return Enums.RunnerObstacleDifficulty.Easy;

        }
        else if (getProbabilityByType(Enums.RunnerObstacleDifficulty.Decoration, difficulty) > Random.Range(0, 100))
        {
            return Enums.RunnerObstacleDifficulty.Decoration;

        }
        else
        {
            return Enums.RunnerObstacleDifficulty.Empty;
        }
    }

    private GameObject getRandomObstacle(Enums.RunnerObstacleDifficulty type)
    {
        GameObject obstacleGO = null;
        switch (type)
        {
            case Enums.RunnerObstacleDifficulty.Empty:
                obstacleGO = obstacleEmpty;

                break;
            case Enums.RunnerObstacleDifficulty.Decoration:
                // Random.Range with int bounds excludes the upper bound, so each prefab in the
                // list has an equal chance.
                obstacleGO = obstaclesDeco[Random.Range(0, obstaclesDeco.Count)];
                break;
            case Enums.RunnerObstacleDifficulty.Easy:
                obstacleGO = obstaclesEasy[Random.Range(0, obstaclesEasy.Count)];
                break;
            case Enums.RunnerObstacleDifficulty.Meduim:
                obstacleGO = obstaclesMedium[Random.Range(0, obstaclesMedium.Count)];
                break;
            case Enums.RunnerObstacleDifficulty.Hard:
                obstacleGO = obstaclesHard[Random.Range(0, obstaclesHard.Count)];
                break;

        }
        return obstacleGO;
    }

    private int getProbabilityByType(Enums.RunnerObstacleDifficulty type, int difficulty)
    {
        int probability = 0;

        switch (type)
        {
            case Enums.RunnerObstacleDifficulty.Empty:
                probability = 100;
                break;
            case Enums.RunnerObstacleDifficulty.Decoration:
                probability = 50;
                break;
            case Enums.RunnerObstacleDifficulty.Easy:
                probability = 3 * difficulty + 50;
                break;
            case Enums.RunnerObstacleDifficulty.Meduim:
                probability = difficulty;
                break;
            case Enums.RunnerObstacleDifficulty.Hard:
                probability = difficulty - 26;
                break;
        }

        // Results are clamped to 0–80. At difficulty 25, easy is 3*25+50 = 125 capped to 80,
        // medium is 25, and hard is 25-26 = -1 raised to 0.
        if (probability < 0)
        {
            probability = 0;
        }

        if (probability > 80)
        {
            probability = 80;
        }

        return probability;
    }

    /// <summary>
    /// This scene supplies no initial checkpoint.
    /// </summary>
    public CheckpointGillotine getInitialCheckpoint()
    {
        return null;
    }
}
