/*
 * Represents one food row in the stack. It chooses what the row holds (left, right or both sides,
 * with an optional coin) and slides itself to the slot that its index gives. GameManager calls
 * SetIndex whenever the row order changes, which restarts the slide from the block's current
 * position. GameManager calls SetBlock to refill the row. Update then interpolates toward the
 * target until the fraction passes 1.
 */
using UnityEngine;

public class FoodBlock : MonoBehaviour
{
    /// <summary>
    /// The side or sides the player must press to clear this row. GameManager compares each key
    /// against this value.
    /// </summary>
    public GameManager.BLOCK_VALUE blockValue;
    public tk2dSprite leftFood;
    public tk2dSprite rightFood;

    public tk2dSprite leftDish;
    public tk2dSprite rightDish;
    
    /// <summary>
    /// The block's slot in the stack, where 0 is the front row.
    /// </summary>
    public int index;

    /// <summary>
    /// Interpolation fraction that runs from 0 toward 1. Once it passes 1, Update stops moving the
    /// block.
    /// </summary>
    private float pos_t = 0;
    private Vector3 currentPos;
    private Vector3 targetPos;

    public bool coinBlock = false;
    /// <summary>
    /// Percent chance, out of the 0–99 roll in SetBlock(bool), that a random row is DOUBLE.
    /// </summary>
    public float doubleRate = 20;
    public float moveSpeed = 1.5f;

    private string[] sprNameList = new string[] {
        "ob_bagel", "ob_brunch", "ob_chicken", "ob_chickensalad", "ob_crepe", "ob_dessert", "ob_donut", "ob_millefeuille", "ob_snack", "ob_Waffle"
    };

    void Start()
    {
        
    }

    /// <summary>
    /// Rows are spaced 200 units apart going down, so index 3 targets y = -600. The slide starts
    /// from wherever the block is now, so a block parked at y = -1000 glides up to its slot.
    /// </summary>
    public void SetIndex(int i)
    {
        this.index = i;
        pos_t = 0;
        currentPos = transform.localPosition;
        targetPos = new Vector3(0, -200 * index, -2);
    }

    #region MonoBehaviourX
    void Update()
    {
        if (pos_t > 1)
        {
            return;
        }
        // At moveSpeed 1.5 the slide takes about 0.67 seconds, whatever the distance.
        pos_t += Time.deltaTime * moveSpeed;
        transform.localPosition = Vector3.Lerp(currentPos, targetPos, pos_t);

    }
    #endregion

    /// <summary>
    /// Picks a random row. The int roll is 0–99, so with doubleRate 20 a DOUBLE comes 20% of the
    /// time. Otherwise a second roll above 50 (51–99, 49 values) gives LEFT, so overall the row is
    /// about 39.2% LEFT and 40.8% RIGHT.
    /// </summary>
    public void SetBlock(bool isShowCoin = false)
    {
        // coinBlock is changed only here. Calling the enum overload directly keeps whatever value
        // the previous fill left.
        coinBlock = isShowCoin;
        float v = Random.RandomRange(0, 100);
        if (v < doubleRate) SetBlock(GameManager.BLOCK_VALUE.DOUBLE);
        else if (Random.RandomRange(0, 100) > 50) SetBlock(GameManager.BLOCK_VALUE.LEFT);
        else SetBlock(GameManager.BLOCK_VALUE.RIGHT);
    }

    string GetRandomFoodName()
    {
        // The int overload excludes the upper bound, so every entry of the list can be drawn.
        return sprNameList[Random.RandomRange(0, sprNameList.Length)];
    }

    public void SetBlock(GameManager.BLOCK_VALUE value)
    {
        blockValue = value;
        // Both dishes are switched on first, and each case then narrows them down. A coin hides
        // the dish under it.
        leftDish.gameObject.SetActive(true);
        rightDish.gameObject.SetActive(true);
        switch (value)
        {
            case GameManager.BLOCK_VALUE.LEFT:
                leftFood.gameObject.SetActive(true);
                rightFood.gameObject.SetActive(false);
                leftDish.gameObject.SetActive(true);
                rightDish.gameObject.SetActive(false);
                if (coinBlock)
                {
                    leftFood.SetSprite("ob_coin");
                    leftDish.gameObject.SetActive(false);
                }
                else leftFood.SetSprite(GetRandomFoodName());
                
                break;
            case GameManager.BLOCK_VALUE.RIGHT:
                leftFood.gameObject.SetActive(false);
                rightFood.gameObject.SetActive(true);
                leftDish.gameObject.SetActive(false);
                rightDish.gameObject.SetActive(true);
                if (coinBlock)
                {
                    rightFood.SetSprite("ob_coin");
                    rightDish.gameObject.SetActive(false);
                }
                else rightFood.SetSprite(GetRandomFoodName());
                break;
            case GameManager.BLOCK_VALUE.DOUBLE:
                leftFood.gameObject.SetActive(true);
                rightFood.gameObject.SetActive(true);
                leftDish.gameObject.SetActive(true);
                rightDish.gameObject.SetActive(true);
                leftFood.SetSprite(GetRandomFoodName());
                rightFood.SetSprite(GetRandomFoodName());
                if (coinBlock)
                {
                    // On a double row, a coin replaces one side's food, and the side is chosen
                    // 50/50.
                    if (Random.RandomRange(0, 2) == 0)
                    {
                        rightFood.SetSprite("ob_coin");
                        rightDish.gameObject.SetActive(false);
                    }
                    else
                    {
                        leftFood.SetSprite("ob_coin");
                        leftDish.gameObject.SetActive(false);
                    }
                }
                break;
            // NONE and NULL land here. They show two random foods with both dishes.
            default:
                leftFood.gameObject.SetActive(true);
                rightFood.gameObject.SetActive(true);
                leftDish.gameObject.SetActive(true);
                rightDish.gameObject.SetActive(true);
                leftFood.SetSprite(GetRandomFoodName());
                rightFood.SetSprite(GetRandomFoodName());
                break;
        }
    }
}
