/*
 * Pairs a GameState with an optional JSON payload so both travel together.
 */
using LitJson;

public class GameStateObj
{
    public GameState state;
    public JsonData data;

    public GameStateObj(GameState state, JsonData data)
    {
        this.state = state;
        this.data = data;
    }
}
