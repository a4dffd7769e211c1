using UnityEngine;

/// <summary>
/// Subclass of Tile that adds nothing and behaves exactly like Tile.
/// </summary>
public class TileTeste : Tile {

}
