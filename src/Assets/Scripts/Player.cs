using UnityEngine;

/// <summary>
/// Player component for moving player. Player is base character in game we don't need to animate.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    // Movement speed.
    [SerializeField] private float movementSpeed = 10f;
    // 2D rigidbody.
    private Rigidbody2D r2D;

    /// <summary>
    /// Init components. RigidBody2D must be set all the time.
    /// </summary>
    void Start()
    {
        r2D = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Player movement handled in fixed update.
    /// </summary>
    void FixedUpdate()
    {
        //  User shouldn't be able to move when window is showned.
        if (PanelWindow.IsAnyWindowShown)
            return;
        
        // Player movement.
        float xVal = Input.GetAxisRaw("Horizontal");
        float yVal = Input.GetAxisRaw("Vertical");
        // fixedDeltaTime makes movementSpeed units per second.
        float finalMovementSpeed = this.movementSpeed * Time.fixedDeltaTime;
        Vector2 movement = new Vector2(xVal, yVal);
        // Normalising keeps diagonal input at full speed instead of 1.41 times; zero input stays
        // zero, so the player does not move.
        r2D.MovePosition(r2D.position + finalMovementSpeed * movement.normalized);
    }
}
