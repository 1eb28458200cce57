using System;
using System.Data;
using DataAccessLayer;

/// <summary>Landmarks and the geofences drawn over them.</summary>
public class Geofencing
{
    private const string LandmarkSelect = "SELECT id, IF(Options = 'Map Coordinates', 'ltlng', 'addr') AS Options, Options AS OptionsText, LocationName, Radius, " +
        "Description, Address, City, State, Country, latitude, longitude FROM TA_Tbl_GeoLocation ";

    /// <summary>All landmarks (0) or one.</summary>
    public DataSet GetLandmarkDetails(int landmarkId)
    {
        return DBHelper.ExecuteDataSet(LandmarkSelect + "WHERE @Id = 0 OR id = @Id ORDER BY id", "@Id", landmarkId);
    }

    /// <summary>True when a landmark has the name already (an empty name is never one).</summary>
    public bool CheckDuplicateLandmarkName(string name)
    {
        return name != string.Empty && Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE LocationName = @Name", "@Name", name)) > 0;
    }

    /// <summary>Inserts ("I") or updates ("U", landmarkId) a landmark; type is the shown type ("Street Address", "Map Coordinates").</summary>
    public void InsertGeoLocationDetails(string type, string name, int radius, string description, string address, string city, string state, string country,
        string latitude, string longitude, string employeeId, string mode, long landmarkId)
    {
        string sql = mode == "U"
            ? "UPDATE TA_Tbl_GeoLocation SET Options = @Type, LocationName = @Name, Radius = @Radius, Description = @Desc, Address = @Address, City = @City, " +
              "State = @State, Country = @Country, latitude = @Lat, longitude = @Lng, ModifiedBy = @By, ModifiedDate = NOW() WHERE id = @Id"
            : "INSERT INTO TA_Tbl_GeoLocation (Options, LocationName, Radius, Description, Address, City, State, Country, latitude, longitude, CreatedBy, CreatedDate) " +
              "VALUES (@Type, @Name, @Radius, @Desc, @Address, @City, @State, @Country, @Lat, @Lng, @By, NOW())";
        DBHelper.ExecuteNonQuery(sql, "@Type", type, "@Name", name, "@Radius", radius, "@Desc", description, "@Address", address, "@City", city, "@State", state,
            "@Country", country, "@Lat", latitude, "@Lng", longitude, "@By", Convert.ToInt32(employeeId), "@Id", landmarkId);
    }

    /// <summary>The number of fences drawn over the landmark.</summary>
    public int CheckGEOLocationUtilization(long landmarkId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_GeoFencingLandmark WHERE LandmarkId = @Id", "@Id", landmarkId));
    }

    /// <summary>Deletes the landmarks of the comma separated ids that no fence uses.</summary>
    public void DeleteGEOLocationDetails(string landmarkIds)
    {
        DBHelper.ExecuteNonQuery("DELETE FROM TA_Tbl_GeoLocation WHERE FIND_IN_SET(id, @Ids) > 0 AND id NOT IN (SELECT LandmarkId FROM TA_Tbl_GeoFencingLandmark)",
            "@Ids", landmarkIds);
    }

    /// <summary>All fences (0) or one: FencingId, Fencing_Name, CompanyId, CompanyName, LandmarkId (comma separated), Landmarks (their names).</summary>
    public DataSet GetFencingDetails(int fencingId)
    {
        return DBHelper.ExecuteDataSet("SELECT f.FencingId, f.Fencing_Name, f.CompanyId, c.CompanyName, GROUP_CONCAT(l.LandmarkId ORDER BY l.LandmarkId) AS LandmarkId, " +
            "GROUP_CONCAT(g.LocationName ORDER BY l.LandmarkId SEPARATOR ', ') AS Landmarks FROM TA_Tbl_GeoFencing f " +
            "LEFT JOIN TA_Tbl_Company c ON c.CompanyId = f.CompanyId LEFT JOIN TA_Tbl_GeoFencingLandmark l ON l.FencingId = f.FencingId " +
            "LEFT JOIN TA_Tbl_GeoLocation g ON g.id = l.LandmarkId WHERE @Id = 0 OR f.FencingId = @Id GROUP BY f.FencingId, f.Fencing_Name, f.CompanyId, c.CompanyName " +
            "ORDER BY f.FencingId", "@Id", fencingId);
    }

    /// <summary>Inserts ("I") or updates ("U", fencingId) a fence over the comma separated landmark ids.</summary>
    public void InsertUpdateGeoFencing(string mode, string name, int companyId, int employeeId, string landmarkIds, int fencingId)
    {
        if (mode == "U")
        {
            DBHelper.ExecuteNonQuery("UPDATE TA_Tbl_GeoFencing SET Fencing_Name = @Name, CompanyId = @Company, ModifiedBy = @By, ModifiedDate = NOW() WHERE FencingId = @Id; " +
                "DELETE FROM TA_Tbl_GeoFencingLandmark WHERE FencingId = @Id", "@Name", name, "@Company", companyId, "@By", employeeId, "@Id", fencingId);
        }
        else
        {
            fencingId = Convert.ToInt32(DBHelper.ExecuteScalar("INSERT INTO TA_Tbl_GeoFencing (Fencing_Name, CompanyId, CreatedBy, CreatedDate) VALUES (@Name, @Company, @By, NOW()); " +
                "SELECT LAST_INSERT_ID();", "@Name", name, "@Company", companyId, "@By", employeeId));
        }
        DBHelper.ExecuteNonQuery("INSERT IGNORE INTO TA_Tbl_GeoFencingLandmark (FencingId, LandmarkId) SELECT @Id, id FROM TA_Tbl_GeoLocation WHERE FIND_IN_SET(id, @Ids) > 0",
            "@Id", fencingId, "@Ids", landmarkIds);
    }

    /// <summary>The number of employees the fence is given to.</summary>
    public int CheckGEOFencingUtilization(long fencingId)
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_EmployeeGeoFencing WHERE FencingId = @Id", "@Id", fencingId));
    }

    /// <summary>Deletes the fences of the comma separated ids that no employee has, with their landmark links.</summary>
    public void DeleteGEOFencingDetails(string fencingIds)
    {
        DBHelper.ExecuteNonQuery("DELETE FROM TA_Tbl_GeoFencing WHERE FIND_IN_SET(FencingId, @Ids) > 0 AND FencingId NOT IN (SELECT FencingId FROM TA_Tbl_EmployeeGeoFencing); " +
            "DELETE FROM TA_Tbl_GeoFencingLandmark WHERE FencingId NOT IN (SELECT FencingId FROM TA_Tbl_GeoFencing)", "@Ids", fencingIds);
    }
}
