using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Text;
using GallaTor.Extensions;

namespace GallaTor.Data.Common;

/// <summary>
/// Abstract ODBC base that passes DatabaseType.ODBC to DBWorker and splits the connection string
/// into DSN, user, password, driver, DBQ data file and a complement of leftover settings. The
/// constructor runs Local_ProcessConnectionString directly, so the empty-string check in
/// ProcessConnectionString does not apply at construction.
/// </summary>
public abstract class OdbcWorker : DBWorker
{
    /// <summary>
    /// Constructeur
    /// </summary>
    /// <param name="sChaineConnexion">Chaine de connexion a la base de donné</param>
    /// <param name="sDatabaseName">Nom de la base de donnée</param>
    /// <param name="schema">Schéma de la base de donnée</param>
    protected OdbcWorker(string sChaineConnexion, string sDatabaseName, string schema) :
        base(DatabaseType.ODBC, sChaineConnexion, 60, sDatabaseName, schema)
    {
        // Processing connection parameters
        Local_ProcessConnectionString(sChaineConnexion);
    }

    /// <summary>
    /// Retourne une nouvelle connexion à la base de données.
    /// </summary>
    public OdbcConnection Connexion => new(ChaineConnexion);

    /// <summary>
    /// Retourne le fichier de données DBQ utilisé pour la connexion
    /// </summary>
    public string? DataFile { get; private set; }

    /// <summary>
    /// Retourne la driver utilisé pour la connexion
    /// </summary>
    public string? Driver { get; private set; }

    /// <summary>
    /// Retourne le DSN utilisé pour la connexion
    /// </summary>
    public string? Dsn { get; private set; }

    /// <summary>
    /// Retourne le complément de la chaine de connexion (pas de tout effacer)
    /// </summary>
    public string? ComplementChaineConnexion { get; private set; }

    #region Opérations statiques

    /// <summary>
    /// Construit une chaine de connexion a partir d'une DSN manager comme dans le paramètre, le nom d'utilisateur et le mot de passe
    /// </summary>
    /// <param name="sDsn">DSN</param>
    /// <param name="sUser">Nom d'utilisateur</param>
    /// <param name="sPwd">Mot de passe</param>
    public static string BuildConnectionString(string sDsn, string sUser, string sPwd) => "DSN=" + sDsn + ";Uid=" + sUser + ";Pwd=" + sPwd;

    /// <summary>
    /// Construit une chaine de connexion a partir d'une DSN manager comme dans le paramètre
    /// </summary>
    /// <param name="sDsn">DSN</param>
    public static string BuildConnectionString(string sDsn) => "DSN=" + sDsn;

    /// <summary>
    /// Construit une chaine de connexion a partir d'un driver, d'un fichier de données, du nom d'utilisateur et son mot de passe
    /// </summary>
    /// <param name="sDriver">Driver</param>
    /// <param name="sDataFile">Fichier de données</param>
    /// <param name="sUser">Nom d'utilisateur</param>
    /// <param name="sPwd">Mot de passe</param>
    /// <param name="sComplement">Complément de la chaine de connexion</param>
    public static string BuildConnectionString(string sDriver, string sDataFile, string sUser, string sPwd, string sComplement) => "Driver={" + sDriver + "};DBQ=" + sDataFile + ";User=" + sUser + ";Pwd=" + sPwd + sComplement;

    #endregion

    #region Opérations membres

    /// <summary>
    /// Execute une commande SQL sans résultat
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQuery(CommandType eCommandType, string sCommandText, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQuery(eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQuery(CommandType eCommandType, string sCommandText, int iTimeout, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQuery(eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQuery(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQuery(handler, eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQuery(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, int iTimeout, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQuery(handler, eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQueryNotTransactionnal(CommandType eCommandType, string sCommandText, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQueryNotTransactionnal(eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQueryNotTransactionnal(CommandType eCommandType, string sCommandText, int iTimeout, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQueryNotTransactionnal(eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQueryNotTransactionnal(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQueryNotTransactionnal(handler, eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL sans résultat ni transaction
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Renvoi le résultat de l'opération</returns>
    public QueryResult ExecuteNonQueryNotTransactionnal(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, int iTimeout, params OdbcParameter[] oCommandParameters) => base.ExecuteNonQueryNotTransactionnal(handler, eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur en retour
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="pOnRead">Méthode à exécuter quand le lecteur va lire une piéce</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un lecteur en retour</returns>
    public QueryResult ExecuteReader(CommandType eCommandType, string? sCommandText, int iTimeout, Predicate<DbDataReader> pOnRead, params OdbcParameter[] oCommandParameters) => base.ExecuteReader(eCommandType, sCommandText, iTimeout, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur en retour
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="pOnRead">Méthode à exécuter quand le lecteur va lire une piéce</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un lecteur en retour</returns>
    public QueryResult ExecuteReader(CommandType eCommandType, string? sCommandText, Predicate<DbDataReader> pOnRead, params OdbcParameter[] oCommandParameters) => base.ExecuteReader(eCommandType, sCommandText, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur en retour
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="pOnRead">Méthode à exécuter quand le lecteur va lire une piéce</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un lecteur en retour</returns>
    public QueryResult ExecuteReader(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, int iTimeout, Predicate<DbDataReader> pOnRead, params OdbcParameter[] oCommandParameters) => base.ExecuteReader(handler, eCommandType, sCommandText, iTimeout, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un lecteur en retour
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="pOnRead">Méthode à exécuter quand le lecteur va lire une piéce</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un lecteur en retour</returns>
    public QueryResult ExecuteReader(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, Predicate<DbDataReader> pOnRead, params OdbcParameter[] oCommandParameters) => base.ExecuteReader(handler, eCommandType, sCommandText, pOnRead, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour l'object
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour l'object</returns>
    // ReSharper disable once MemberCanBePrivate.Global
    public object? ExecuteScalar(CommandType eCommandType, string sCommandText, int iTimeout, params OdbcParameter[] oCommandParameters) => base.ExecuteScalar(eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour l'object
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour l'object</returns>
    public object ExecuteScalar(CommandType eCommandType, string sCommandText, params OdbcParameter[] oCommandParameters) => base.ExecuteScalar(eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour l'object
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeout">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour l'object</returns>
    public object ExecuteScalar(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, int iTimeout, params OdbcParameter[] oCommandParameters) => base.ExecuteScalar(handler, eCommandType, sCommandText, iTimeout, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour l'object
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour l'object</returns>
    public object ExecuteScalar(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, params OdbcParameter[] oCommandParameters) => base.ExecuteScalar(handler, eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeOut">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première ligne</returns>
    public DataRow GetDataRow(CommandType eCommandType, string? sCommandText, int iTimeOut, params OdbcParameter[] oCommandParameters) => base.GetDataRow(eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première ligne</returns>
    public DataRow GetDataRow(CommandType eCommandType, string? sCommandText, params OdbcParameter[] oCommandParameters) => base.GetDataRow(eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeOut">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première ligne</returns>
    public DataRow GetDataRow(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, int iTimeOut, params OdbcParameter[] oCommandParameters) => base.GetDataRow(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première ligne
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première ligne</returns>
    public DataRow GetDataRow(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, params OdbcParameter[] oCommandParameters) => base.GetDataRow(handler, eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeOut">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un objet DataSet en retour</returns>
    public DataSet GetDataSet(CommandType eCommandType, string? sCommandText, int iTimeOut, params OdbcParameter[] oCommandParameters) => base.GetDataSet(eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un objet DataSet en retour</returns>
    public DataSet GetDataSet(CommandType eCommandType, string? sCommandText, params OdbcParameter[] oCommandParameters) => base.GetDataSet(eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeOut">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un objet DataSet en retour</returns>
    public DataSet GetDataSet(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, int iTimeOut, params OdbcParameter[] oCommandParameters) => base.GetDataSet(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec un objet DataSet en retour
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec un objet DataSet en retour</returns>
    public DataSet GetDataSet(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, params OdbcParameter[] oCommandParameters) => base.GetDataSet(handler, eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeOut">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première table de l'objet DataSet</returns>
    public DataTable GetDataTable(CommandType eCommandType, string? sCommandText, int iTimeOut, params OdbcParameter[] oCommandParameters) => base.GetDataTable(eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première table de l'objet DataSet</returns>
    public DataTable GetDataTable(CommandType eCommandType, string? sCommandText, params OdbcParameter[] oCommandParameters) => base.GetDataTable(eCommandType, sCommandText, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="iTimeOut">Time out de connexion</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première table de l'objet DataSet</returns>
    public DataTable GetDataTable(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, int iTimeOut, params OdbcParameter[] oCommandParameters) => base.GetDataTable(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);

    /// <summary>
    /// Execute une commande SQL avec en retour la première table de l'objet DataSet
    /// </summary>
    /// <param name="handler">Gestionnaire d'événement où transmettre des informations</param>
    /// <param name="eCommandType">Type de la commande (PROCEDURE_STOCK ou TEXT)</param>
    /// <param name="sCommandText">nom ou texte de la commande SQL</param>
    /// <param name="oCommandParameters">Paramètres</param>
    /// <returns>Execute une commande SQL avec en retour la première table de l'objet DataSet</returns>
    public DataTable GetDataTable(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string? sCommandText, params OdbcParameter[] oCommandParameters) => base.GetDataTable(handler, eCommandType, sCommandText, oCommandParameters);

    #endregion

    #region Surcharge

    /// <summary>
    /// Evènement déclencher quand en lit une commande SQL et que l'on doit renvoyer une connexion
    /// </summary>
    /// <param name="e">Evenement ou passer les arguments</param>
    protected sealed override void OnDBConnectionNeeded(DBConnectionInitializationEventArgs e)
    {
        // A null argument is rejected before the connection is assigned.
        ArgumentNullException.ThrowIfNull(e);

        // A new OdbcConnection is created on every request, from the string carried by the event
        // arguments rather than from ChaineConnexion. The connection is not opened here.
        e.Connection = new OdbcConnection(e.ConnectionString);
    }

    /// <summary>
    /// Evenement déclencher quand on a besoin d'une DataAdapter dans une connexion
    /// </summary>
    /// <param name="e">Evenement ou passer les arguments</param>
    protected sealed override void OnDBDataAdapterNeeded(DBDataAdapterInitializationEventArgs e)
    {
        // A null argument is rejected before the adapter is assigned.
        ArgumentNullException.ThrowIfNull(e);

        // The adapter is created with no commands attached. It does nothing until a select command
        // is set on it.
        e.DataAdapter = new OdbcDataAdapter();
    }

    /// <summary>
    /// This override validates its input and then repeats the same split the constructor performs.
    /// Every property is overwritten on each call.
    /// </summary>
    protected override void ProcessConnectionString(string sChaineConnexion)
    {
        // Both null and an empty string are rejected, and both are reported as
        // ArgumentNullException.
        if (string.IsNullOrEmpty(sChaineConnexion))
        {
            throw new ArgumentNullException(nameof(sChaineConnexion));
        }
        // The private method is shared with the constructor so the parsing rules exist in one
        // place.
        Local_ProcessConnectionString(sChaineConnexion);
    }
    private void Local_ProcessConnectionString(string sChaineConnexion)
    {
        // On découpe la connexion pour le traiter
        var dictionary = sChaineConnexion.ParseConnectionString();

        // On récupére la DSN
        if (dictionary.TryGetValue("DSN", out var dsn))
        {
            // The DSN key is removed once read so it is not copied into the complement.
            Dsn = dsn;
            // On la supprime du dictionnaire
            dictionary.Remove("DSN");
        }
        else
        {
            // When there is no DSN key, Dsn is set to empty rather than left at its previous value
            // or null. This keeps the properties consistent when the string is processed again.
            Dsn = string.Empty;
        }

        // On recupère l'utilisateur s'il y en a un
        if (dictionary.ContainsKey("Uid") | dictionary.ContainsKey("User"))
        {
            // Uid is read first and User second, and both go through SetUser. When both keys are
            // present, the User value overwrites the Uid value. For example, "Uid=a;User=b" leaves
            // the user set to "b". Keep this order if User must win.
            if (dictionary.TryGetValue("Uid", out var sUid))
            {
                // Only Uid was found so far, so this is the user unless a User key follows.
                SetUser(sUid);
                // 1 - Si on n'a pas de user mais un uid on prend le uid
                // 2 - Si on a un user ET un uid on prend le user
                // Pour la suppression de la clef Uid pour ne pas avoir une clef en double !
                dictionary.Remove("Uid");
            }
            // This lookup runs whether or not Uid was found, which is what lets User override Uid.
            if (dictionary.TryGetValue("User", out var user))
            {
                // Both keys have been removed by this point, so neither can reappear in
                // ComplementChaineConnexion as a second user setting.
                SetUser(user);
                // 1 - Si on n'a pas de user mais un uid on prend le uid
                // 2 - Si on a un user ET un uid on prend le user
                // Pour la suppression de la clef User pour ne pas avoir une clef en double !
                dictionary.Remove("User");
            }
        }
        else
        {
            // The user is reset to empty so that reprocessing a string without Uid or User does
            // not keep the user from an earlier connection string.
            SetUser(string.Empty);
        }


        // On recupère le mot de passe si il y en a un ...
        if (dictionary.TryGetValue("Pwd", out var password))
        {
            // Pwd is the only password key recognised here. A differently named password key stays
            // in the dictionary and is carried into the complement.
            SetPassword(password);
            // On supprime aussi la clef.
            dictionary.Remove("Pwd");
        }
        else
        {
            // The password is reset to empty so a previous password does not survive reprocessing.
            SetPassword(string.Empty);
        }


        // On récupère le driver
        if (dictionary.TryGetValue("Driver", out var driver))
        {
            // The driver value is stored as parsed. The five-argument BuildConnectionString wraps
            // it in braces again, so the stored form and the built form may differ if the parser
            // keeps the braces.
            Driver = driver;
            // On supprime aussi la clef.
            dictionary.Remove("Driver");
        }
        else
        {
            // Driver is set to empty when absent so every split property has a value after
            // processing.
            Driver = string.Empty;
        }


        // On récupère le DBQ
        if (dictionary.TryGetValue("DBQ", out var dbq))
        {
            // DBQ is stored as DataFile and removed so it appears only once when a string is
            // rebuilt.
            DataFile = dbq;
            // On supprime aussi la clef.
            dictionary.Remove("DBQ");
        }
        else
        {
            // DataFile is set to empty when absent, for the same reason as the other properties.
            DataFile = string.Empty;
        }

        // On récupère le reste...
        var builder = new StringBuilder();
        // Every key not consumed above (DSN, Uid, User, Pwd, Driver, DBQ) ends up here. Lookups
        // use exactly these spellings, so whether "dsn" or "UID" is matched depends on the
        // comparer of the dictionary returned by ParseConnectionString.
        foreach (var pair in dictionary)
        {
            // Each remaining pair is written with a leading ";". For example,
            // "DSN=x;Uid=a;Timeout=5" yields ";Timeout=5". This matches the five-argument
            // BuildConnectionString, which appends the complement with no separator of its own.
            builder.Append(";" + pair.Key + "=" + pair.Value);
        }
        // When nothing is left over, the complement is an empty string, never null, after
        // processing.
        ComplementChaineConnexion = builder.ToString();
    }
    #endregion
}
