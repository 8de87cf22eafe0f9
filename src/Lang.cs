/*
 * Holds every user-visible string of the program in three languages and serves them through one
 * static selection. Each public field is a row index shared by all languages; init fills one
 * String array per language and appends it to a list, and its position in that list becomes the
 * language number. setLanguage picks a position, and get looks up a row in the picked array. init
 * must run before get or getNames, since the list starts empty and a get before it throws
 * ArgumentOutOfRangeException from the list indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoNor
{
    class Lang
    {
        /// <summary>
        /// Row indices into each language array, numbered 0 to 33 without gaps. A new string needs
        /// a new index here and an entry in every language block of init, or get returns null for
        /// the languages that lack it. These are mutable static fields rather than const, so they
        /// cannot serve as case labels in a switch.
        /// </summary>
        public static int NAME = 0;
        public static int MENU_FILE = 1;
        public static int MENU_EXIT = 2;
        public static int MENU_LANGUAGE = 3;
        public static int AUTOMATIC = 4;
        public static int IDENTIFICATION = 5;
        public static int PHONE1 = 6;
        public static int PHONE2 = 7;
        public static int CONFIGURATION = 8;
        public static int READ = 9;
        public static int WRITE = 10;
        public static int CLEAR = 11;
        public static int ERROR_NO_PORT = 12;
        public static int ERROR = 13;
        public static int ERROR_NO_TRANSPONDER = 14;
        public static int ERROR_BAD_APPLICATION = 15;
        public static int ERROR_NO_READER = 16;
        public static int FOUND_IN_MEMORY = 17;
        public static int BAD_VALUE = 18;
        public static int SUCCESS = 19;
        public static int PRELOAD = 20;
        public static int CONFIRMATION = 21;
        public static int READY_TO_WRITE = 22;
        public static int WRITE_PHONES = 23;
        public static int BT_OFF = 24;
        public static int BT_OK = 25;
        public static int BT_PAIRING_ERROR = 26;
        public static int BT_ALREADY_PAIRED = 27;
        public static int APP_UPDATING = 28;
        public static int APP_UPDATED = 29;
        public static int APP_UPDATE_ERROR = 30;
        public static int ERROR_UNEXPECTED_ANSWER = 31;
        public static int ERROR_UNKNOWN = 32;
        public static int ERROR_PLEASE_READ_FIRST = 33;
        
        /// <summary>
        /// Position in Languages of the active language; 0, the first language added by init, is
        /// both the default and the fallback.
        /// </summary>
        private static int selected = 0;
        /// <summary>
        /// One array per language, in the order init adds them; the index of an array here is the
        /// number setLanguage takes and the position of its name in getNames.
        /// </summary>
        private static List<String[]> Languages = new List<String[]>();

        /// <summary>
        /// Each language gets a 1024-slot array of which only rows 0 to 33 are set, so any other
        /// row up to 1023 reads as null and a row of 1024 or above throws IndexOutOfRangeException
        /// in get. Every call appends three more arrays, so a second call would leave six entries,
        /// with the same three languages repeated at positions 3 to 5.
        /// </summary>
        public static void init()
        {
            String[] tmp;

            // English
            tmp = new String[1024];
            // NAME holds the language's own name, which getNames returns; this block is added
            // first, so English is number 0 and the default.
            tmp[NAME] = "English";
            tmp[MENU_FILE] = "File";
            tmp[MENU_EXIT] = "Exit";
            tmp[MENU_LANGUAGE] = "Language";
            tmp[AUTOMATIC] = "Automatic";
            tmp[IDENTIFICATION] = "Identification";
            tmp[PHONE1] = "Phone 1";
            tmp[PHONE2] = "Phone 2";
            tmp[CONFIGURATION] = "Configuration";
            tmp[READ] = "Read";
            tmp[WRITE] = "Write";
            tmp[CLEAR] = "Clear";
            tmp[ERROR_NO_PORT] = "Error, no serial port found. Please connect RT100v8 and turn it on ...";
            tmp[ERROR] = "Error";
            tmp[ERROR_NO_TRANSPONDER] = "No transponder found";
            tmp[ERROR_BAD_APPLICATION] = "Bad application loaded in reader";
            tmp[ERROR_NO_READER] = "No reader found";
            tmp[FOUND_IN_MEMORY] = "found a transponder in reader memory";
            tmp[BAD_VALUE] = "Bad value";
            tmp[SUCCESS] = "Success";
            tmp[PRELOAD] = "No transponder found. Do you want to load data in reader memory ?";
            tmp[CONFIRMATION] = "Confirmation";
            tmp[READY_TO_WRITE] = "Reader is ready to write, you can disconnect it from the computer";
            tmp[WRITE_PHONES] = "Write Phones 1 + 2";
            tmp[BT_OFF] = "No bluetooth module found";
            tmp[BT_OK] = "Device successfully paired !";
            tmp[BT_PAIRING_ERROR] = "Pairing error";
            tmp[BT_ALREADY_PAIRED] = "This device is already paired";
            tmp[APP_UPDATING] = "Updating RT100-V8 reader ...";
            tmp[APP_UPDATED] = "Reader has been updated, please scan a transponder again";
            tmp[APP_UPDATE_ERROR] = "Failed to update";
            tmp[ERROR_UNEXPECTED_ANSWER] = "Unexpected answer received from V8";
            tmp[ERROR_UNKNOWN] = "Unknown error";
            tmp[ERROR_PLEASE_READ_FIRST] = "You need to read a transponder first";
            Languages.Add(tmp);

            // French
            tmp = new String[1024];
            // French is the second array added, so setLanguage(1) selects it.
            tmp[NAME] = "Français";
            tmp[MENU_FILE] = "Fichier";
            tmp[MENU_EXIT] = "Quitter";
            tmp[MENU_LANGUAGE] = "Langue";
            tmp[AUTOMATIC] = "Automatique";
            tmp[IDENTIFICATION] = "Identification";
            tmp[PHONE1] = "Téléphone 1";
            tmp[PHONE2] = "Téléphone 2";
            tmp[CONFIGURATION] = "Configuration";
            tmp[READ] = "Lire";
            tmp[WRITE] = "Ecrire";
            tmp[CLEAR] = "Effacer";
            tmp[ERROR_NO_PORT] = "Erreur, aucun port série détecté. Connecter un RT100v8, puis le mettre en marche ...";
            tmp[ERROR] = "Erreur";
            tmp[ERROR_NO_TRANSPONDER] = "Aucune puce trouvée";
            tmp[ERROR_BAD_APPLICATION] = "Mauvaise application chargée dans le lecteur";
            tmp[ERROR_NO_READER] = "Aucun lecteur détecté";
            tmp[FOUND_IN_MEMORY] = "Puce trouvée dans la mémoire du lecteur";
            tmp[BAD_VALUE] = "Mauvaise valeur";
            tmp[SUCCESS] = "Succès";
            tmp[PRELOAD] = "Aucune puce trouvée. Voulez vous charger les données dans la mémoire du lecteur ?";
            tmp[CONFIRMATION] = "Confirmation";
            tmp[READY_TO_WRITE] = "Le lecteur est prêt pour écrire, vous pouvez le déconnecter si besoin";
            tmp[WRITE_PHONES] = "Ecrire Téléphones 1 + 2";
            tmp[BT_OFF] = "Aucun module bluetooth trouvé";
            tmp[BT_OK] = "Périphérique ajouté avec succès !";
            tmp[BT_PAIRING_ERROR] = "Appairage impossible";
            tmp[BT_ALREADY_PAIRED] = "Ce périphérique est déjà appairé";
            tmp[APP_UPDATING] = "Mise à jour du lecteur RT100-V8 ...";
            tmp[APP_UPDATED] = "Le lecteur a été mis à jour, merci de scanner à nouveau";
            tmp[APP_UPDATE_ERROR] = "Echec de la mise à jour";
            tmp[ERROR_UNEXPECTED_ANSWER] = "Réponse inattendue du lecteur";
            tmp[ERROR_UNKNOWN] = "Erreur inconnue";
            tmp[ERROR_PLEASE_READ_FIRST] = "Vous devez d'abord lire une puce";
            Languages.Add(tmp);

            // Spanish
            tmp = new String[1024];
            // Spanish is added third and is selected with setLanguage(2); as in the other blocks,
            // every row from 0 to 33 has to be set here.
            tmp[NAME] = "Español";
            tmp[MENU_FILE] = "Archivo";
            tmp[MENU_EXIT] = "Salir";
            tmp[MENU_LANGUAGE] = "Lengua";
            tmp[AUTOMATIC] = "Automático";
            tmp[IDENTIFICATION] = "Identificación";
            tmp[PHONE1] = "Teléfono 1";
            tmp[PHONE2] = "Teléfono 2";
            tmp[CONFIGURATION] = "Configuración";
            tmp[READ] = "Leer";
            tmp[WRITE] = "Escribir";
            tmp[CLEAR] = "Borrar";
            tmp[ERROR_NO_PORT] = "Error, ningun puerto serie detectado.Conectar el lector RT100v8 y luego encenderlo.";
            tmp[ERROR] = "Error";
            tmp[ERROR_NO_TRANSPONDER] = "Ningun chip encontrado";
            tmp[ERROR_BAD_APPLICATION] = "Mala aplicacion cargada en el lector";
            tmp[ERROR_NO_READER] = "Ningun lectore encontrado";
            tmp[FOUND_IN_MEMORY] = "Chip encontrado en la memoria del lector";
            tmp[BAD_VALUE] = "Valor incorrecto";
            tmp[SUCCESS] = "Excito";
            tmp[PRELOAD] = "Ningun chip encontrado.Quiere usted cargar los datos en la memoria del lector ?";
            tmp[CONFIRMATION] = "Confirmar";
            tmp[READY_TO_WRITE] = "El lector esta listo para escribir,usted puede desconectarlo si lo desea";
            tmp[WRITE_PHONES] = "Escribir Teléfonos 1 + 2";
            tmp[BT_OFF] = "Ningún módulo bluetooth encontró";
            tmp[BT_OK] = "Dispositivo emparejado con éxito";
            tmp[BT_PAIRING_ERROR] = "Emparejamiento error";
            tmp[BT_ALREADY_PAIRED] = "Este dispositivo ya está emparejado";
            tmp[APP_UPDATING] = "Actualización del RT100-V8 lector ...";
            tmp[APP_UPDATED] = "Lector ha sido actualizado";
            tmp[APP_UPDATE_ERROR] = "Error al actualizar";
            tmp[ERROR_UNEXPECTED_ANSWER] = "Respuesta inesperada recibida de lector";
            tmp[ERROR_UNKNOWN] = "Error desconocido";
            tmp[ERROR_PLEASE_READ_FIRST] = "Primero debe leer un chip";
            Languages.Add(tmp);
        }

        /// <summary>
        /// Any number outside 1 to Count-1 selects the first language instead of failing: with the
        /// three languages of init, setLanguage(2) picks Spanish, while setLanguage(3) or
        /// setLanguage(-1) picks English. Index 0 takes the else branch and also gives 0. Before
        /// init, Count is 0, so every call sets 0.
        /// </summary>
        public static void setLanguage(int index)
        {
            if ((index > 0) && (index < Languages.Count))
                selected = index;
            else
                selected = 0;
        }

        /// <summary>
        /// Reads the row of the selected array with no check; a row that no language block sets
        /// gives null, which callers receive as is.
        /// </summary>
        public static String get(int index)
        {
            return Languages[selected][index];
        }

        /// <summary>
        /// Builds the names in list order, so names[i] is the label for setLanguage(i); with init
        /// run once this gives three entries, English first.
        /// </summary>
        public static String[] getNames()
        {
            String[] names = new String[Languages.Count];
            for (int i = 0; i < Languages.Count; i++)
                names[i] = Languages[i][NAME];
            return names;
        }
    }
}
