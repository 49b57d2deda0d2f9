using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using GallaTor.Extensions;

namespace GallaTor.Data.Common
{
	/// <summary>
	/// Classe de base des connexions à une base de donnée
	/// </summary>
	public abstract class OleDBWorker : DBWorker
	{
		#region Constructors
		/// <summary>
		/// new OleDbWorker
		/// </summary>
		/// <param name="sChaineConnexion">Chaîne de connexion à la base de données</param>
		/// <param name="sDatabaseName">Nom de la base de donnée</param>
		/// <param name="schema">Schéma dans lequel sont les tables. Utilisé pour créer les clés primaires / étrangères</param>
		protected OleDBWorker(string sChaineConnexion, string sDatabaseName, string schema) : 
			base(DatabaseType.OLEDB, sChaineConnexion, 60, sDatabaseName, schema)
		{
			// This calls the private parser rather than the overridable ProcessConnectionString,
			// so an override in a derived class does not run before that class's constructor. It
			// also skips the null or empty check that ProcessConnectionString makes.
			this.Local_ProcessConnectionString(sChaineConnexion);
		}
		#endregion

		#region Connexion
		/// <summary>
		/// Créer une connexion à la base de donnée
		/// </summary>
		public OleDbConnection Connexion
		{
			// Each read returns a new, unopened connection built from the current ChaineConnexion.
			// The caller owns it and must dispose it.
			get { return new OleDbConnection(this.ChaineConnexion); }
		}
		#endregion

		#region DataSource
		/// <summary>
		/// Est défini lors de la création du Worker à partir de la chaîne de connexion ou d'un paramètre facultatif. 
		/// </summary>
		public string DataSource { get; private set; }
		#endregion

		#region Provider
		/// <summary>
		/// Est défini lors de la création du Worker à partir de la chaîne de connexion ou d'un paramètre facultatif. 
		/// </summary>
		public string Provider { get; private set; }
		#endregion

		#region ComplementChaineConnexion
		/// <summary>
		/// Ce sont toutes les info de la connexion qui ne sont pas ni le Provider ni le DataSource. 
		/// Définie lors de l'initialisation du DatawWorker
		/// </summary>
		public string ComplementChaineConnexion { get; private set; }
		#endregion

		#region BuildConnectionString
		/// <summary>
		/// construction de la connection String
		/// </summary>
		/// <param name="sProvider">Provider à utiliser</param>
		/// <param name="sDataSource">Data source sur lequel on va se connecter</param>
		/// <param name="sComplementChaineConnexion">information restantes</param>
		/// <returns></returns>
		public static string BuildConnectionString(string sProvider, string sDataSource, string sComplementChaineConnexion)
		{
			// sComplementChaineConnexion is appended as is, so it must start with ";" as
			// Local_ProcessConnectionString produces it. For example, ("Microsoft.Jet.OLEDB.4.0",
			// "c:\db.mdb", ";Mode=Read") gives "Provider=Microsoft.Jet.OLEDB.4.0;Data
			// Source=c:\db.mdb;Mode=Read". An empty complement leaves no trailing separator.
			return "Provider=" + sProvider + ";Data Source=" + sDataSource + sComplementChaineConnexion;
		}
		/// <summary>
		/// construction de la connection String
		/// </summary>
		/// <param name="sProvider">Provider à utiliser</param>
		/// <param name="sDataSource">Data source sur lequel on va se connecter</param>
		/// <param name="sComplementChaineConnexion">information restantes</param>
		/// <param name="sUser">user id utilisé pour acceder</param>
		/// <param name="sPwd">mot de passe de l'utilisateur</param>
		/// <returns></returns>
		public static string BuildConnectionString(string sProvider, string sDataSource, string sComplementChaineConnexion, string sUser, string sPwd)
		{
			// It writes the "User" and "Pwd" keys, which the parser reads back into SetUser and
			// SetPassword. The complement must still start with ";" and should not repeat these
			// keys or Provider and Data Source.
			return "Provider=" + sProvider + ";Data Source=" + sDataSource + ";User=" + sUser + ";Pwd=" + sPwd + sComplementChaineConnexion;
		}
		#endregion

		#region ExecuteNonQuery
		/// <summary>
		/// ExecuteNonQuery
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQuery(CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQuery(eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// ExecuteNonQuery
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQuery(CommandType eCommandType, string sCommandText, int iTimeout, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQuery(eCommandType, sCommandText, iTimeout, oCommandParameters);
		}

		/// <summary>
		/// ExecuteNonQuery
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQuery(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQuery(handler, eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// ExecuteNonQuery
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQuery(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, int iTimeout, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQuery(handler, eCommandType, sCommandText, iTimeout, oCommandParameters);
		}



		/// <summary>
		/// ExecuteNonQueryNotTransactionnal.
		/// Pour être certain qu'il ne soit appelé qu'en dehors d'une transaction
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQueryNotTransactionnal(CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQueryNotTransactionnal(eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// ExecuteNonQueryNotTransactionnal.
		/// Pour être certain qu'il ne soit appelé qu'en dehors d'une transaction
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQueryNotTransactionnal(CommandType eCommandType, string sCommandText, int iTimeout, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQueryNotTransactionnal(eCommandType, sCommandText, iTimeout, oCommandParameters);
		}

		/// <summary>
		/// ExecuteNonQueryNotTransactionnal.
		/// Pour être certain qu'il ne soit appelé qu'en dehors d'une transaction
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQueryNotTransactionnal(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQueryNotTransactionnal(handler, eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// ExecuteNonQueryNotTransactionnal.
		/// Pour être certain qu'il ne soit appelé qu'en dehors d'une transaction
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteNonQueryNotTransactionnal (EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, int iTimeout, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteNonQueryNotTransactionnal(handler, eCommandType, sCommandText, iTimeout, oCommandParameters);
		}
		#endregion

		#region ExecuteReader
		/// <summary>
		/// ExecuteReader
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="pOnRead">Prédicat indiquant si l'execution se poursuit (false) ou si elle s'arrête (true)</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteReader(CommandType eCommandType, string sCommandText, int iTimeout,
			Predicate<DbDataReader> pOnRead, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteReader(eCommandType, sCommandText, iTimeout, pOnRead, oCommandParameters);
		}

		/// <summary>
		/// ExecuteReader
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="pOnRead">Prédicat indiquant si l'execution se poursuit (false) ou si elle s'arrête (true)</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteReader(CommandType eCommandType, string sCommandText, Predicate<DbDataReader> pOnRead,
			params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteReader(eCommandType, sCommandText, pOnRead, oCommandParameters);
		}

		/// <summary>
		/// ExecuteReader
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="pOnRead">Prédicat indiquant si l'execution se poursuit (false) ou si elle s'arrête (true)</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteReader(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, 
			int iTimeout, Predicate<DbDataReader> pOnRead, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteReader(handler, eCommandType, sCommandText, iTimeout, pOnRead, oCommandParameters);
		}

		/// <summary>
		/// ExecuteReader
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="pOnRead">Prédicat indiquant si l'execution se poursuit (false) ou si elle s'arrête (true)</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public QueryResult ExecuteReader(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText,
			Predicate<DbDataReader> pOnRead, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteReader(handler, eCommandType, sCommandText, pOnRead, oCommandParameters);
		}
		#endregion

		#region ExecuteScalar
		/// <summary>
		/// ExecuteScalar
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public object ExecuteScalar(CommandType eCommandType, string sCommandText, int iTimeout, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteScalar(eCommandType, sCommandText, iTimeout, oCommandParameters);
		}

		/// <summary>
		/// ExecuteScalar
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public object ExecuteScalar(CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteScalar(eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// ExecuteScalar
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeout">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public object ExecuteScalar(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, 
			int iTimeout, params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteScalar(handler, eCommandType, sCommandText, iTimeout, oCommandParameters);
		}

		/// <summary>
		/// ExecuteScalar
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public object ExecuteScalar(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, 
			params OleDbParameter[] oCommandParameters)
		{
			return base.ExecuteScalar(handler, eCommandType, sCommandText, oCommandParameters);
		}
		#endregion

		#region GetDataRow
		/// <summary>
		/// GetDataRow
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeOut">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataRow GetDataRow(CommandType eCommandType, string sCommandText, int iTimeOut, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataRow(eCommandType, sCommandText, iTimeOut, oCommandParameters);
		}

		/// <summary>
		/// GetDataRow
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataRow GetDataRow(CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataRow(eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// GetDataRow
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeOut">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataRow GetDataRow(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, 
			int iTimeOut, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataRow(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);
		}

		/// <summary>
		/// GetDataRow
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataRow GetDataRow(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText, 
			params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataRow(handler, eCommandType, sCommandText, oCommandParameters);
		}

		#endregion

		#region GetDataSet
		/// <summary>
		/// GetDataSet
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeOut">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataSet GetDataSet(CommandType eCommandType, string sCommandText, int iTimeOut, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataSet(eCommandType, sCommandText, iTimeOut, oCommandParameters);
		}

		/// <summary>
		/// GetDataSet
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataSet GetDataSet(CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataSet(eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// GetDataSet
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeOut">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataSet GetDataSet(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText,
			int iTimeOut, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataSet(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);
		}

		/// <summary>
		/// GetDataSet
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataSet GetDataSet(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText,
			params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataSet(handler, eCommandType, sCommandText, oCommandParameters);
		}
		#endregion

		#region GetDataTable
		/// <summary>
		/// GetDataTable
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeOut">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataTable GetDataTable(CommandType eCommandType, string sCommandText, int iTimeOut, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataTable(eCommandType, sCommandText, iTimeOut, oCommandParameters);
		}

		/// <summary>
		/// GetDataTable
		/// </summary>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataTable GetDataTable(CommandType eCommandType, string sCommandText, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataTable(eCommandType, sCommandText, oCommandParameters);
		}

		/// <summary>
		/// GetDataTable
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="iTimeOut">Time out</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataTable GetDataTable(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText,
			int iTimeOut, params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataTable(handler, eCommandType, sCommandText, iTimeOut, oCommandParameters);
		}

		/// <summary>
		/// GetDataTable
		/// </summary>
		/// <param name="handler">Handler qui seras appelé lors de l'execution</param>
		/// <param name="eCommandType">Type de la commande</param>
		/// <param name="sCommandText">Texte de la commande</param>
		/// <param name="oCommandParameters">Paramètres de la commande</param>
		/// <returns></returns>
		public DataTable GetDataTable(EventHandler<DataProcessingEventArgs> handler, CommandType eCommandType, string sCommandText,
			params OleDbParameter[] oCommandParameters)
		{
			return base.GetDataTable(handler, eCommandType, sCommandText, oCommandParameters);
		}
		#endregion

		#region CreateProviderObject
		/// <summary>
		/// Etant donné la conception, il n'y a pas de moyen d'empêcher l'instanciation d'une ressource Microsoft.
		/// </summary>
		/// <param name="e"></param>
		protected sealed override void OnDBConnectionNeeded(DBConnectionInitializationEventArgs e)
		{
			ArgumentNullException.ThrowIfNull(e);

			e.Connection = new OleDbConnection(e.ConnectionString);
		}

		/// <summary>
		/// Etant donné la conception, il n'y a pas de moyen d'empêcher l'instanciation d'une ressource Microsoft.
		/// </summary>
		/// <param name="e"></param>
		protected sealed override void OnDBDataAdapterNeeded(DBDataAdapterInitializationEventArgs e)
		{
			ArgumentNullException.ThrowIfNull(e);

			e.DataAdapter = new OleDbDataAdapter();
		}
		#endregion

		#region Methode privee(s)
		/// <summary>
		/// Analyse la chaîne de connexion envoyée.
		/// </summary>
		/// <param name="sChaineConnexion"></param>
		protected override void ProcessConnectionString(string sChaineConnexion)
		{
			// An empty string is rejected with ArgumentNullException as well as null, so the
			// parser below always receives text.
			if (string.IsNullOrEmpty(sChaineConnexion))
			{
				throw new ArgumentNullException(nameof(sChaineConnexion));
			}

			this.Local_ProcessConnectionString(sChaineConnexion);
		}

		/// <summary>
		/// Analyse la chaîne de connexion envoyée.
		/// </summary>
		/// <param name="sChaineConnexion"></param>
		private void Local_ProcessConnectionString(string sChaineConnexion)
		{
			Dictionary<string, string> dico = sChaineConnexion.ParseConnectionString();

			string sValeur;

			// Provider
			if (dico.TryGetValue("Provider", out sValeur))
			{
				this.Provider = sValeur;
				dico.Remove("Provider");
			}
			else this.Provider = string.Empty;

			// User id
			if (dico.TryGetValue("User", out sValeur))
			{
				base.SetUser(sValeur);
				dico.Remove("User");
			}
			else base.SetUser(string.Empty);
			// User id
			if (dico.TryGetValue("User Id", out sValeur))
			{
				base.SetUser(sValeur);
				dico.Remove("User Id");
			}
			// Password
			if (dico.TryGetValue("Pwd", out sValeur))
			{
				base.SetPassword(sValeur);
				dico.Remove("Pwd");
			}
			else base.SetPassword(string.Empty);
			// Password
			if (dico.TryGetValue("Password", out sValeur))
			{
				base.SetPassword(sValeur);
				dico.Remove("Password");
			}

			// DataSource
			if (dico.TryGetValue("Data Source", out sValeur))
			{
				this.DataSource = sValeur;
				dico.Remove("Data Source");
			}
			else this.DataSource = string.Empty;


			// Every key not taken above is rebuilt as ";Key=Value", in the dictionary's
			// enumeration order. With no leftover keys the complement is an empty string. With one
			// leftover it reads, for example, ";Persist Security Info=False". This is the form
			// BuildConnectionString expects to append.
			StringBuilder sbl = new StringBuilder();
			foreach (var m in dico)
			{
				sbl.Append(";" + m.Key + "=" + m.Value);
			}

			this.ComplementChaineConnexion = sbl.ToString();

		}
		#endregion
	}
}
