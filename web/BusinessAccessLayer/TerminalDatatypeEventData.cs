using System;
using System.Data;
using DataAccessLayer;
using MySqlConnector;

/// <summary>Terminal data types: how a brand's punches are read; RDBMS ones keep an encrypted connection string
/// to the brand's own database (BioStar: its table TB_READER lists the devices).</summary>
public class TerminalDatatypeEventData
{
    /// <summary>The data types (SuperAdmin: the deleted ones too): TerminalDatatypeId, DataTypeName, FileType, BrandId, ConnectionString, IsDeleted.</summary>
    public DataSet Select_TerminalDatatype(string userGroupName)
    {
        return DBHelper.ExecuteDataSet("SELECT TerminalDatatypeId, DataTypeName, FileType, BrandId, ConnectionString, IsDeleted FROM TA_Tbl_TerminalDatatype " +
            "WHERE @Group = 'SuperAdmin' OR IsDeleted = 'False' ORDER BY TerminalDatatypeId", "@Group", userGroupName ?? string.Empty);
    }

    /// <summary>The number of live terminals (counted against the licence).</summary>
    public int intTerminalCreationCount()
    {
        return Convert.ToInt32(DBHelper.ExecuteScalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE IsDeleted = 'False'"));
    }

    /// <summary>The BioStar devices (nReaderIdn, sName) on the given (decrypted) connection that are no terminal yet,
    /// with DataType, the id of the data type that holds that connection.</summary>
    public DataSet Select_DeviceFromBiostar(string connectionString)
    {
        DataSet ds = new DataSet();
        using (MySqlConnection con = new MySqlConnection(connectionString))
        using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT nReaderIdn, sName FROM TB_READER ORDER BY nReaderIdn", con))
        {
            da.Fill(ds);
        }
        DataTable devices = ds.Tables[0];
        devices.Columns.Add("DataType");
        foreach (DataRow type in Select_TerminalDatatype("SuperAdmin").Tables[0].Rows)
        {
            if (Convert.ToString(type["FileType"]) == "RDBMS" && Encryption.Decrypt(Convert.ToString(type["ConnectionString"]), "") == connectionString)
            {
                foreach (DataRow device in devices.Rows)
                {
                    device["DataType"] = type["TerminalDatatypeId"];
                }
                break;
            }
        }
        DataTable terminals = DBHelper.ExecuteDataTable("SELECT Terminal_ReaderID FROM TA_Tbl_Terminal");
        for (int i = devices.Rows.Count - 1; i >= 0; i--)
        {
            if (terminals.Select("Terminal_ReaderID = '" + Convert.ToString(devices.Rows[i]["nReaderIdn"]).Replace("'", "''") + "'").Length > 0)
            {
                devices.Rows.RemoveAt(i);
            }
        }
        return ds;
    }
}
