using System;

public class ClanWindow : FENLAREXWindow
{
    public void ClanWarsVisitor(Clan _clan)
    {
        throw new NotImplementedException();
    }
}
