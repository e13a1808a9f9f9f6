/*
 * Loads INI-style text into Configure and checks counts and lookups by section, key, row and
 * column, with misses giving empty strings or zero.
 */
using Xunit;

public class ConfigureTests
{
    [Fact]
    public void SectionsKeysRowsAndColumnsAreCountedAndMissingOnesAreEmpty()
    {
        Configure c = new Configure();
        c.Load("# comment\r\n[Cannon]\r\nroom00 = 1,0, 0.3\r\nroom00 = 2,1,0.3,x\r\nroom01 = 5,2,0.5\r\n[Fish]\r\nFish01 = 2|4,icon\r\n");
        // room00 appears twice, so Cannon has two distinct keys and room00 two rows; the second
        // row has four columns, and values keep their leading spaces, as " 0.3" shows.
        Assert.Equal(2, c.CountArray("Cannon"));
        Assert.Equal(2, c.CountArray2("Cannon", "room00"));
        Assert.Equal(4, c.CountArray2("Cannon", "room00", 1));
        Assert.Equal(" 0.3", c.GetArray2("Cannon", "room00", 0, 2));
        Assert.Equal("room01", c.GetKey("Cannon", 1));
        Assert.Equal("5", c.GetArray("Cannon", 1, 0));
        Assert.Equal("2|4", c.GetArray("Fish", "Fish01", 0));
        Assert.Equal(string.Empty, c.GetArray("Fish", "Fish02", 0));
        Assert.Equal(string.Empty, c.GetArray2("Cannon", "room00", 5, 0));
        Assert.Equal(0, c.CountArray("Nothing"));
    }
}
