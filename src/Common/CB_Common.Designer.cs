namespace GallaTor.Common {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez le fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CB_Common {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CB_Common() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GallaTor.Common.CB_Common", typeof(CB_Common).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;argument ne peut pas avoir de valeur Null.
        /// </summary>
        internal static string Outils_ValidatePublicArgument_ArgumentNullException {
            get {
                return ResourceManager.GetString("Outils_ValidatePublicArgument_ArgumentNullException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il se peut que l&apos;installation ait échouée, redémarrez l&apos;ordinateur pour appliquer l&apos;installation.
        ///Merci de contacter le Support Technique..
        /// </summary>
        internal static string WindowsFont_InstallFont_Failed_Message {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_Failed_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Échec d&apos;installation de la police.
        /// </summary>
        internal static string WindowsFont_InstallFont_Failed_Titel {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_Failed_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le fichier source est introuvable. 
        ///Merci de contacter le Support Technique..
        /// </summary>
        internal static string WindowsFont_InstallFont_FileNotFound_Message {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_FileNotFound_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fichier source introuvable.
        /// </summary>
        internal static string WindowsFont_InstallFont_FileNotFound_Titel {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_FileNotFound_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous installer les nouvelles polices?.
        /// </summary>
        internal static string WindowsFont_InstallFont_Message {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à L&apos;installation a réussie, redémarrez l&apos;ordinateur pour appliquer l&apos;installation..
        /// </summary>
        internal static string WindowsFont_InstallFont_Success {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Installation des polices.
        /// </summary>
        internal static string WindowsFont_InstallFont_Titel {
            get {
                return ResourceManager.GetString("WindowsFont_InstallFont_Titel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Il se peut que la suppression ait échouée, redémarrez l&apos;ordinateur pour appliquer la suppression.
        ///Merci de contacter le Support Technique..
        /// </summary>
        internal static string WindowsFont_RemoveFont_Failed_Message {
            get {
                return ResourceManager.GetString("WindowsFont_RemoveFont_Failed_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Échec de la suppression des polices.
        /// </summary>
        internal static string WindowsFont_RemoveFont_FailedTitel {
            get {
                return ResourceManager.GetString("WindowsFont_RemoveFont_FailedTitel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous supprimer les anciennes polices?.
        /// </summary>
        internal static string WindowsFont_RemoveFont_Message {
            get {
                return ResourceManager.GetString("WindowsFont_RemoveFont_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La suppression a réussie, redémarrez l&apos;ordinateur pour appliquer la suppression..
        /// </summary>
        internal static string WindowsFont_RemoveFont_Success {
            get {
                return ResourceManager.GetString("WindowsFont_RemoveFont_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suppression des polices.
        /// </summary>
        internal static string WindowsFont_RemoveFont_Titel {
            get {
                return ResourceManager.GetString("WindowsFont_RemoveFont_Titel", resourceCulture);
            }
        }
    }
}
