using System.Data;
using System.Data.Common;
using System.Globalization;

namespace GallaTor.Data.Common;

/// <summary>
/// Classe de base des workers de base de données : chaque commande reçoit une nouvelle connexion
/// du worker dérivé, ouverte, utilisée puis libérée.
/// </summary>
public abstract class DBWorker
{
    private string _chaineConnexion;

    /// <summary>
    /// Constructeur
    /// </summary>
    /// <param name="eDatabaseType">Type de base de données</param>
    /// <param name="sChaineConnexion">Chaîne de connexion à la base de données</param>
    /// <param name="iTimeout">Time out des commandes par défaut</param>
    /// <param name="sDatabaseName">Nom de la base de donnée</param>
    /// <param name="schema">Schéma de la base de donnée</param>
    protected DBWorker(DatabaseType eDatabaseType, string sChaineConnexion, int iTimeout, string sDatabaseName, string schema)
    {
        // The derived constructors parse the string themselves, so ProcessConnectionString is not
        // called here.
        DatabaseType = eDatabaseType;
        _chaineConnexion = sChaineConnexion;
        Timeout = iTimeout;
        DatabaseName = sDatabaseName;
        Schema = schema;
    }

    /// <summary>
    /// Type de base de données
    /// </summary>
    public DatabaseType DatabaseType { get; }

    /// <summary>
    /// Time out des commandes par défaut
    /// </summary>
    public int Timeout { get; }

    /// <summary>
    /// Nom de la base de donnée
    /// </summary>
    public string DatabaseName { get; }

    /// <summary>
    /// Schéma de la base de donnée
    /// </summary>
    public string Schema { get; }

    /// <summary>
    /// Utilisateur lu dans la chaîne de connexion
    /// </summary>
    public string? User { get; private set; }

    /// <summary>
    /// Mot de passe lu dans la chaîne de connexion
    /// </summary>
    public string? Password { get; private set; }

    /// <summary>
    /// Chaîne de connexion ; une nouvelle valeur est d'abord analysée par ProcessConnectionString.
    /// </summary>
    public string ChaineConnexion
    {
        get => _chaineConnexion;
        set
        {
            ProcessConnectionString(value);
            _chaineConnexion = value;
        }
    }

    /// <summary>
    /// Définit l'utilisateur lu dans la chaîne de connexion
    /// </summary>
    protected void SetUser(string? sUser) => User = sUser;

    /// <summary>
    /// Définit le mot de passe lu dans la chaîne de connexion
    /// </summary>
    protected void SetPassword(string? sPassword) => Password = sPassword;

    /// <summary>
    /// Doit renseigner e.Connection avec une nouvelle connexion pour e.ConnectionString
    /// </summary>
    protected abstract void OnDBConnectionNeeded(DBConnectionInitializationEventArgs e);

    /// <summary>
    /// Doit renseigner e.DataAdapter avec un nouveau DataAdapter
    /// </summary>
    protected abstract void OnDBDataAdapterNeeded(DBDataAdapterInitializationEventArgs e);

    /// <summary>
    /// Analyse une nouvelle chaîne de connexion
    /// </summary>
    protected abstract void ProcessConnectionString(string sChaineConnexion);

    #region ExecuteNonQuery

    /// <summary>
    /// Execute une commande SQL sans résultat dans une transaction
    /// </summary>
    protected QueryResult ExecuteNonQuery(CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => ExecuteNonQuery(null, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat dans une transaction
    /// </summary>
    protected QueryResult ExecuteNonQuery(CommandType eCommandType, string? sCommandText, int iTimeout, params DbParameter[] oCommandParameters) => ExecuteNonQuery(null, eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat dans une transaction
    /// </summary>
    protected QueryResult ExecuteNonQuery(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => ExecuteNonQuery(handler, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat dans une transaction, validée en cas de succès et
    /// annulée en cas d'erreur
    /// </summary>
    protected QueryResult ExecuteNonQuery(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeout, params DbParameter[] oCommandParameters) =>
        ExecuteQuery(handler, eCommandType, sCommandText, iTimeout, true, oCommandParameters, command => command.ExecuteNonQuery());

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    protected QueryResult ExecuteNonQueryNotTransactionnal(CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => ExecuteNonQueryNotTransactionnal(null, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    protected QueryResult ExecuteNonQueryNotTransactionnal(CommandType eCommandType, string? sCommandText, int iTimeout, params DbParameter[] oCommandParameters) => ExecuteNonQueryNotTransactionnal(null, eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    protected QueryResult ExecuteNonQueryNotTransactionnal(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => ExecuteNonQueryNotTransactionnal(handler, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    protected QueryResult ExecuteNonQueryNotTransactionnal(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeout, params DbParameter[] oCommandParameters) =>
        ExecuteQuery(handler, eCommandType, sCommandText, iTimeout, false, oCommandParameters, command => command.ExecuteNonQuery());

    #endregion

    #region ExecuteReader

    /// <summary>
    /// Execute une commande SQL avec un lecteur ; pOnRead arrête la lecture en renvoyant true
    /// </summary>
    protected QueryResult ExecuteReader(CommandType eCommandType, string? sCommandText, int iTimeout, Predicate<DbDataReader> pOnRead, params DbParameter[] oCommandParameters) => ExecuteReader(null, eCommandType, sCommandText, iTimeout, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur ; pOnRead arrête la lecture en renvoyant true
    /// </summary>
    protected QueryResult ExecuteReader(CommandType eCommandType, string? sCommandText, Predicate<DbDataReader> pOnRead, params DbParameter[] oCommandParameters) => ExecuteReader(null, eCommandType, sCommandText, Timeout, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur ; pOnRead arrête la lecture en renvoyant true
    /// </summary>
    protected QueryResult ExecuteReader(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, Predicate<DbDataReader> pOnRead, params DbParameter[] oCommandParameters) => ExecuteReader(handler, eCommandType, sCommandText, Timeout, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur : pOnRead est appelé pour chaque ligne et arrête
    /// la lecture en renvoyant true ; RowCount donne le nombre de lignes lues
    /// </summary>
    protected QueryResult ExecuteReader(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeout, Predicate<DbDataReader> pOnRead, params DbParameter[] oCommandParameters) =>
        ExecuteQuery(handler, eCommandType, sCommandText, iTimeout, false, oCommandParameters, command =>
        {
            int rows = 0;
            using DbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                rows++;
                if (pOnRead(reader))
                {
                    break;
                }
            }

            return rows;
        });

    #endregion

    #region ExecuteScalar

    /// <summary>
    /// Execute une commande SQL avec en retour la première colonne de la première ligne
    /// </summary>
    protected object? ExecuteScalar(CommandType eCommandType, string? sCommandText, int iTimeout, params DbParameter[] oCommandParameters) => ExecuteScalar(null, eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première colonne de la première ligne
    /// </summary>
    protected object? ExecuteScalar(CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => ExecuteScalar(null, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première colonne de la première ligne
    /// </summary>
    protected object? ExecuteScalar(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => ExecuteScalar(handler, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première colonne de la première ligne
    /// </summary>
    protected object? ExecuteScalar(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeout, params DbParameter[] oCommandParameters) =>
        Execute(handler, eCommandType, sCommandText, iTimeout, false, oCommandParameters, command =>
        {
            object? value = command.ExecuteScalar();
            return (value, value is null ? 0 : 1);
        });

    #endregion

    #region GetDataRow

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne, ou null s'il n'y en a pas
    /// </summary>
    protected DataRow? GetDataRow(CommandType eCommandType, string? sCommandText, int iTimeOut, params DbParameter[] oCommandParameters) => GetDataRow(null, eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne, ou null s'il n'y en a pas
    /// </summary>
    protected DataRow? GetDataRow(CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => GetDataRow(null, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne, ou null s'il n'y en a pas
    /// </summary>
    protected DataRow? GetDataRow(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => GetDataRow(handler, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne, ou null s'il n'y en a pas
    /// </summary>
    protected DataRow? GetDataRow(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeOut, params DbParameter[] oCommandParameters)
    {
        DataTable table = GetDataTable(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);
        return table.Rows.Count > 0 ? table.Rows[0] : null;
    }

    #endregion

    #region GetDataSet

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    protected DataSet GetDataSet(CommandType eCommandType, string? sCommandText, int iTimeOut, params DbParameter[] oCommandParameters) => GetDataSet(null, eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    protected DataSet GetDataSet(CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => GetDataSet(null, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    protected DataSet GetDataSet(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => GetDataSet(handler, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour, rempli par le DataAdapter du
    /// worker
    /// </summary>
    protected DataSet GetDataSet(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeOut, params DbParameter[] oCommandParameters) =>
        Execute(handler, eCommandType, sCommandText, iTimeOut, false, oCommandParameters, command =>
        {
            var adapterArgs = new DBDataAdapterInitializationEventArgs();
            OnDBDataAdapterNeeded(adapterArgs);
            using DbDataAdapter adapter = adapterArgs.DataAdapter!;
            adapter.SelectCommand = command;
            var dataSet = new DataSet();
            int rows = adapter.Fill(dataSet);
            return (dataSet, rows);
        });

    #endregion

    #region GetDataTable

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    protected DataTable GetDataTable(CommandType eCommandType, string? sCommandText, int iTimeOut, params DbParameter[] oCommandParameters) => GetDataTable(null, eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    protected DataTable GetDataTable(CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => GetDataTable(null, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    protected DataTable GetDataTable(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, params DbParameter[] oCommandParameters) => GetDataTable(handler, eCommandType, sCommandText, Timeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    protected DataTable GetDataTable(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeOut, params DbParameter[] oCommandParameters) => GetDataSet(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters).Tables[0];

    #endregion

    #region Exécution

    /// <summary>
    /// Exécute une commande et renvoie une DbException comme un QueryResult en échec, sans la lever
    /// </summary>
    private QueryResult ExecuteQuery(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeout, bool bTransaction, DbParameter[] oCommandParameters, Func<DbCommand, int> run)
    {
        try
        {
            int rowCount = Execute(handler, eCommandType, sCommandText, iTimeout, bTransaction, oCommandParameters, command =>
            {
                int rows = run(command);
                return (rows, rows);
            });
            return new QueryResult(true, rowCount, null);
        }
        catch (DbException ex)
        {
            return new QueryResult(false, 0, ex);
        }
    }

    /// <summary>
    /// Chemin unique de toutes les commandes : nouvelle connexion de OnDBConnectionNeeded, ouverte,
    /// commande construite et exécutée (dans une transaction si demandé), gestionnaire prévenu du
    /// début et de la fin, puis tout est libéré
    /// </summary>
    private TResult Execute<TResult>(EventHandler<DataProcessingEventArgs>? handler, CommandType eCommandType, string? sCommandText, int iTimeout, bool bTransaction, DbParameter[] oCommandParameters, Func<DbCommand, (TResult Result, int RowCount)> run)
    {
        var connectionArgs = new DBConnectionInitializationEventArgs(ChaineConnexion);
        OnDBConnectionNeeded(connectionArgs);
        using DbConnection connection = connectionArgs.Connection!;
        connection.Open();
        using DbTransaction? transaction = bTransaction ? connection.BeginTransaction() : null;
        using DbCommand command = connection.CreateCommand();
        command.CommandType = eCommandType;
        command.CommandText = sCommandText;
        command.CommandTimeout = iTimeout;
        command.Transaction = transaction;
        command.Parameters.AddRange(oCommandParameters);

        handler?.Invoke(this, new DataProcessingEventArgs(sCommandText));
        try
        {
            (TResult result, int rowCount) = run(command);
            transaction?.Commit();
            handler?.Invoke(this, new DataProcessingEventArgs(rowCount.ToString(CultureInfo.InvariantCulture)));
            return result;
        }
        catch
        {
            transaction?.Rollback();
            throw;
        }
    }

    #endregion
}
