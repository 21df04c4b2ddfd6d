/*
 * Groups the fan-mail entries shown on one card; the list starts empty.
 */
using System.Collections.Generic;

public class FanMailData
{
    public List<FanMailEntity> fanMailEntitiesList;

    public FanMailData()
    {
        fanMailEntitiesList = new List<FanMailEntity>();
    }
}
