using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the level label, experience counter and fill bar, either directly or as a stepped
/// animation from old to new experience.
/// </summary>
public class ExperienceBarController : MonoBehaviour
{
    public const string LevelHeader = "Level ";
    public Text Level;
    public Text Experience;
    public Image ExperienceBar;

    public bool Animated = false;
    public float AnimationDuration = 5f;

    private long levelCap;
    private long previousLevelCap; // A dedicated field is used to minimize code
    private long experience; // "experience" and "level" fields are used for GameController
    private long step; // Tells how much the total replica experience is animated each update step
    private int level;
    private long finalExperience;
    private float target; // Indicates to the UI how much level has been completed
    private bool updating = false; // Indicates if the object is being updated
    private bool animatedExperienceProgress = false;

    public bool resetedBar = false;

    private float elapsedTime = 0f;
    private float lastAnimatedUpdate;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        ExperienceBar.fillAmount = 1;
    }

    private void LoadFromGameController()
    {
        experience = GameController.Get().Experience;
        level = GameController.GetActualLevel(experience);
    }

    public void SetExperienceAndCalculate(long exp)
    {
        experience = exp;
        level = CalculateActualLevel(experience);
        UpdateBar();
    }

    private int CalculateActualLevel(long exp)
    {
        // Zero experience counts as level 1; otherwise the level is the integer quotient by
        // ExpFactor.
        return (int)((exp == 0) ? 1 : exp / GameController.ExpFactor);
    }

    /// <summary>
    /// Digit count of a positive value; zero and negatives give 0.
    /// </summary>
    private int digitsInNumber(long n)
    {
        if (n <= 0)
            return 0;
        else if (n < 10L)
            return 1;
        else if (n < 100L)
            return 2;
        else if (n < 1000L)
            return 3;
        else if (n < 10000L)
            return 4;
        else if (n < 100000L)
            return 5;
        else if (n < 1000000L)
            return 6;
        else if (n < 10000000L)
            return 7;
        else if (n < 100000000L)
            return 8;
        else if (n < 1000000000L)
            return 9;
        else if (n < 10000000000L)
            return 10;
        else if (n < 100000000000L)
            return 11;
        else if (n < 1000000000000L)
            return 12;
        else if (n < 10000000000000L)
            return 13;
        else if (n < 100000000000000L)
            return 14;
        else if (n < 1000000000000000L)
            return 15;
        else if (n < 10000000000000000L)
            return 16;
        else if (n < 100000000000000000L)
            return 17;
        else if (n < 1000000000000000000L)
            return 18;
        return 19;
    }

    /// <summary>
    /// Inserts a dot every three digits from the right, so 512350 becomes "512.350" and 1234567
    /// becomes "1.234.567".
    /// </summary>
    private string dotNumber(long n)
    {
        // Format the in a better way. For instance, 512350 although it's an integer,
        // is better represented as 512.350
        string result = n.ToString();

        // String lenght is less than 4 because we don't need to parse the number. 
        // This also prevents an index out of range exception in the worst case scenario
        // when n = 0
        if (result.Length < 4 || n < 0)
            return result;

        // We are goign to use a char array to do the modifications, however we are going to
        // use and string as a source for the clarity it provides.
        int index = result.Length - 1;

        int counter = 0;
        // One slot per separator: 6 digits give 2 slots, but only one dot is written, and the
        // spare slot stays '\0' at the front.
        var numberOfSeparators = digitsInNumber(n) / 3;

        char[] formatedResult = new char[numberOfSeparators + result.Length];

        int formatterIndex = formatedResult.Length - 1;

        // Original string is transformed into our char array
        do
        {
            formatedResult[formatterIndex--] = result[index--];
            counter++;

            // No dot is written when it would land in the first slot, so no number starts with a
            // separator.
            if (counter == 3 && formatterIndex != 0)
            {
                formatedResult[formatterIndex--] = '.';
                counter = 0;
            }

        } while (index != -1);

        // The Replace() method is used because the way the num is processed adds an extra \0
        return new string(formatedResult).Replace("\0", string.Empty);
    }

    private void UpdateExperienceCounter()
    {
        Experience.text = dotNumber(experience);
    }

    private void UpdateExperienceBarFill()
    {
        // ej: target = (152 - 100)/(200 - 100) = 52/100 = 0.52
        target = (float)(experience - previousLevelCap) / (float)(levelCap - previousLevelCap);
    }

    /// <summary>
    /// Shows the bar at previousExperience, then lets Update count up to previousExperience +
    /// experienceGained.
    /// </summary>
    public void AnimateExperienceProgress(long previousExperience, long experienceGained)
    {
        // It's assumed that experienceGained is always positive (no negative experience)

        // The bar is always updated in this order, because the experience that is displayed in the 
        // target levelCap value. The bar must start from the beggining of the level

        // Current ExpReplica
        experience = previousExperience;

        // Calculate actual level
        level = GameController.GetActualLevel(experience);

        // Update info
        UpdateLevel(); // Updates previousLevelCap (level must be correct)
        UpdateExperienceCounter();  // Updates replica experience display
        UpdateExperienceBarFill();  // Required the correct previous levelCap (General purpose progress bars)

        // Set the initial state of the bar
        ExperienceBar.fillAmount = target;

        // Initialize variable for the animation
        experience = previousExperience;
        finalExperience = experience + experienceGained;

        // (final ExpReplica - current exp) = (delta x); => (delta x)/totalDuration = Step that must be taken on each update
        step = (long)((finalExperience - experience) / AnimationDuration * 0.1f);

        // Minimum step to apply on each update
        if (step < 1)
            step = 1;

        // The animation is enabled
        animatedExperienceProgress = true;

        // This will enable the update() loop
        updating = true;
        elapsedTime = 0f;
    }

    private void StepAnimatedExperienceProgress()
    {
        // current: 250 + 20 = 270
        if (experience != finalExperience)
        {
            experience += step;

            // Avoids overritting the the final experience gained with the experience from the step
            if (experience > finalExperience)
            {
                experience = finalExperience;
            }

            UpdateLevel();

            UpdateExperienceCounter();
            UpdateExperienceBarFill();
        }
    }

    /// <summary>
    /// Moves up at most one level per call, so during the animation a large step can need several
    /// ticks to catch up.
    /// </summary>
    private void UpdateLevel()
    {
        // A negative level is clamped so GetLevelCap is never asked for one.
        if (level < 0)
            level = 0;

        levelCap = GameController.GetLevelCap(level);

        if (experience > levelCap)
        {
            // e.g. level = 2 - exp = 350
            level++;
            // e.g. cap = 3
            levelCap = GameController.GetLevelCap(level);
            ExperienceBar.fillAmount = 1;
        }

        if (level == 0)
            previousLevelCap = 0;
        else
            previousLevelCap = GameController.GetLevelCap(level - 1);

        // Updates the level text
        Level.text = LevelHeader + (level - 1).ToString();
    }

    public void UpdateBar()
    {
        UpdateLevel();
        UpdateExperienceCounter();
        UpdateExperienceBarFill();
        updating = true;
    }

    void Update()
    {
        if (updating)
        {
            if (animatedExperienceProgress && lastAnimatedUpdate > 0.1f)
            {
                lastAnimatedUpdate = 0;
                StepAnimatedExperienceProgress();
            }

            lastAnimatedUpdate += Time.deltaTime;
            // The fill rises from 0 to target over roughly 1 / 1.3 ≈ 0.77 s after elapsedTime is
            // reset.
            ExperienceBar.fillAmount = Mathf.Lerp(0, target, elapsedTime * 1.3f);

            elapsedTime += Time.deltaTime;
        }
    }
}
