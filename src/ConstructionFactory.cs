/*
 * Creates the Construction subclass that matches a BuildingType. A type without a case falls
 * through to default and returns null without logging. The catch logs the type and also returns
 * null, but it is reached only if a constructor throws. Adding a new building type requires a new
 * case here, or callers receive null.
 */
using System;
using UnityEngine;

public class ConstructionFactory
{

	public ConstructionFactory()
	{
	}

    /// <summary>
    /// 创建具体的建筑对象
    /// </summary>
    /// <param name="buildingType">创建建筑的对象</param>
    /// <returns></returns>
    public static Construction createConstruction(BuildingType buildingType) 
    {
        Construction construction = null;
        try
        {
            switch (buildingType)
            {
                case BuildingType.MAINBASE:
                    construction = new MainBase();
                    break;
                case BuildingType.CAPTAINSCHOOL:
                    construction = new CaptainSchoolConstruction();
                    break;
                case BuildingType.SHOP:
                    construction = new ShopConstruction();
                    break;
                case BuildingType.FIGHTHOUSE:
                    construction = new FightHouseConstruction();
                    break;
                case BuildingType.SHIPHOUSE:
                    construction = new ShiphouseConstruction();
                    break;
                case BuildingType.GOLDMINE:
                    construction = new GoldMine();
                    break;
                case BuildingType.STEELMINE:
                    construction = new SteelMine();
                    break;
                case BuildingType.OILMINE:
                    construction = new OilMine();
                    break;
                case BuildingType.COLORMETALMINE:
                    construction = new ColorMetalMine();
                    break;
                case BuildingType.PRECISIONPARTMINE:
                    construction = new PrecisionPartMine();
                    break;
                case BuildingType.BAR:
                    construction = new BarConstruction();
                    break;
                case BuildingType.GRADUATESCHOOL:
                    construction = new GraduateSchoolConstruction();
                    break;
                case BuildingType.BARRACKS:
                    construction = new BarracksConstruction();
                    break;
                default:
                    {
                        break;
                    }
            }
        }
        catch (Exception)
        {
            Debug.Log("[ConstructionFactory] [createBuilding] [buildingType:" + buildingType + "] [找不到此类型的建筑] [error]");
        }

        return construction;
    }
}
