/*
 * Holds one public string per text of the main window and fills them all for one language at a
 * time. set maps a lower-case language name to one of six private fill methods and records in
 * SelectedLanguage the name it actually used. Until set is first called every text is null, so set
 * must run before any form reads these fields. Each fill method assigns every field, so calling
 * set again replaces all the texts at once.
 */
namespace Zalvalor
{
    /// <summary>
    /// The texts of the main window in the languages of the Language menu. set takes the menu
    /// item's text in lower case; a name it doesn't know gives English.
    /// </summary>
    class Language
    {
        /// <summary>
        /// The name set used: the name passed in for the five known languages, and "english" for
        /// any other input. It therefore always holds one of the six case keys.
        /// </summary>
        public string SelectedLanguage;

        /// <summary>
        /// Each field is written by all six fill methods. A new text needs an assignment in each of
        /// them; otherwise it stays null, or keeps the previous language's text after a switch.
        /// </summary>
        public string alarm_wrong_value, alerts, by_duration, by_interval, configure_iplug, confirm_restart,
            days, h_alarm, hh_alarm, hours, iplug_ready, l_alarm, language, ll_alarm, low_battery, min,
            not_detected, notes, notes_1, notes_2, please_connect, proxy_error, proxy_settings, quit,
            read_temp, reading_interval, reset_device, restart_required, save_settings, saved_successfully,
            sec, serial_number, settings, start_delay, stopped_info, system_status, total_reading_points,
            trip_duration, unknown, upload_error, upload_temp, use_dataflow, version;

        /// <summary>
        /// Matching is exact and case-sensitive. Example: set("dutch") fills the Dutch texts and
        /// stores "dutch", while set("German"), set(" german") or set("spanish") fill English and
        /// store "english".
        /// </summary>
        public void set(string name)
        {
            // A switch on a string compares for ordinal equality, and a null name matches no case
            // and reaches default.
            switch (name)
            {
                case "german": German(); break;
                case "italian": Italian(); break;
                case "french": French(); break;
                case "dutch": Dutch(); break;
                case "russian": Russian(); break;
                // The parameter is rewritten here so that SelectedLanguage never holds an unknown
                // name, including an empty one.
                default: name = "english"; English(); break;
            }
            // This is assigned after the fill method returns, so SelectedLanguage changes only
            // once all the texts are in place.
            SelectedLanguage = name;
        }

        /// <summary>
        /// English is the fallback for any name set does not match, so these are the texts shown
        /// for a stored name that fits no case. This method assigns all 43 fields, and each of the
        /// other five assigns the same 43 in the same order, so a missing one shows up when the
        /// methods are compared line by line.
        /// </summary>
        private void English()
        {
            // A composite format string with four placeholders. Each translation keeps {0} to {3},
            // possibly in another order. string.Format throws FormatException for an index beyond
            // the arguments it is given, and a dropped placeholder silently leaves that value out.
            alarm_wrong_value = "Alarm {0} ({1}) must be higher than alarm {2} ({3}).";
            alerts = "Alarms";
            by_duration = "Set by duration";
            by_interval = "Set by interval";
            configure_iplug = "New logger: it is being configured with the settings shown.";
            confirm_restart = "The new language is used after a restart. Restart now?";
            days = "days";
            // The four alarm levels keep the letters L, LL, H and HH in every language; only the
            // word for alarm and its position change.
            h_alarm = "H Alarm";
            hh_alarm = "HH Alarm";
            hours = "hours";
            iplug_ready = "The logger is ready to record.";
            l_alarm = "L Alarm";
            language = "Language";
            ll_alarm = "LL Alarm";
            low_battery = "Low battery: settings cannot be saved";
            // Some translations abbreviate the unit words: German uses "Min." and "Sek.", French
            // uses "s", and Russian uses "ч", "мин" and "с".
            min = "min";
            not_detected = "not detected";
            notes = "Notes";
            notes_1 = "Note 1";
            notes_2 = "Note 2";
            please_connect = "Please connect a logger";
            proxy_error = "The proxy settings are not valid.";
            proxy_settings = "Proxy settings";
            quit = "Quit";
            read_temp = "Read temperatures";
            reading_interval = "Reading interval";
            reset_device = "Reset device";
            restart_required = "Restart required";
            save_settings = "Save settings";
            saved_successfully = "Settings saved successfully.";
            sec = "sec";
            serial_number = "Serial number";
            settings = "Settings";
            start_delay = "Start delay";
            stopped_info = "The logger has stopped: read, export or upload its temperatures.";
            system_status = "System status";
            total_reading_points = "Total reading points";
            trip_duration = "Trip duration";
            unknown = "Unknown";
            upload_error = "Upload error";
            upload_temp = "Upload temperatures";
            use_dataflow = "This logger is managed by the Dataflow agent: please use Dataflow.";
            // The trailing space is part of the text, so a value appended directly after it stays
            // separated. Each translation keeps this space.
            version = "Version ";
        }

        /// <summary>
        /// The same fields in the same order as English; only the text differs.
        /// </summary>
        private void German()
        {
            alarm_wrong_value = "Alarm {0} ({1}) muss höher sein als Alarm {2} ({3}).";
            alerts = "Alarme";
            by_duration = "Nach Dauer";
            by_interval = "Nach Intervall";
            configure_iplug = "Neuer Logger: er wird mit den angezeigten Einstellungen konfiguriert.";
            confirm_restart = "Die neue Sprache gilt nach einem Neustart. Jetzt neu starten?";
            days = "Tage";
            h_alarm = "H-Alarm";
            hh_alarm = "HH-Alarm";
            hours = "Stunden";
            iplug_ready = "Der Logger ist bereit zur Aufzeichnung.";
            l_alarm = "L-Alarm";
            language = "Sprache";
            ll_alarm = "LL-Alarm";
            // ß and umlauts, like the Cyrillic text further down, need the source file to be read
            // as Unicode.
            low_battery = "Batterie schwach: Einstellungen können nicht gespeichert werden";
            min = "Min.";
            not_detected = "nicht erkannt";
            notes = "Notizen";
            notes_1 = "Notiz 1";
            notes_2 = "Notiz 2";
            please_connect = "Bitte einen Logger anschließen";
            proxy_error = "Die Proxy-Einstellungen sind ungültig.";
            proxy_settings = "Proxy-Einstellungen";
            quit = "Beenden";
            read_temp = "Temperaturen lesen";
            reading_interval = "Messintervall";
            reset_device = "Gerät zurücksetzen";
            restart_required = "Neustart erforderlich";
            save_settings = "Einstellungen speichern";
            saved_successfully = "Einstellungen erfolgreich gespeichert.";
            sec = "Sek.";
            serial_number = "Seriennummer";
            settings = "Einstellungen";
            start_delay = "Startverzögerung";
            stopped_info = "Der Logger ist gestoppt: Temperaturen lesen, exportieren oder hochladen.";
            system_status = "Systemstatus";
            total_reading_points = "Messpunkte gesamt";
            trip_duration = "Transportdauer";
            unknown = "Unbekannt";
            upload_error = "Fehler beim Hochladen";
            upload_temp = "Temperaturen hochladen";
            use_dataflow = "Dieser Logger wird vom Dataflow-Agenten verwaltet: bitte Dataflow verwenden.";
            version = "Version ";
        }

        /// <summary>
        /// Apostrophes such as in L'allarme need no escaping in a C# string literal, and
        /// string.Format gives them no meaning; only braces are special to it.
        /// </summary>
        private void Italian()
        {
            alarm_wrong_value = "L'allarme {0} ({1}) deve essere più alto dell'allarme {2} ({3}).";
            alerts = "Allarmi";
            by_duration = "Per durata";
            by_interval = "Per intervallo";
            configure_iplug = "Nuovo logger: viene configurato con le impostazioni mostrate.";
            confirm_restart = "La nuova lingua sarà usata dopo il riavvio. Riavviare ora?";
            days = "giorni";
            h_alarm = "Allarme H";
            hh_alarm = "Allarme HH";
            hours = "ore";
            iplug_ready = "Il logger è pronto a registrare.";
            l_alarm = "Allarme L";
            language = "Lingua";
            ll_alarm = "Allarme LL";
            low_battery = "Batteria scarica: impossibile salvare le impostazioni";
            min = "min";
            not_detected = "non rilevato";
            notes = "Note";
            notes_1 = "Nota 1";
            notes_2 = "Nota 2";
            please_connect = "Collegare un logger";
            proxy_error = "Le impostazioni del proxy non sono valide.";
            proxy_settings = "Impostazioni proxy";
            quit = "Esci";
            read_temp = "Leggi temperature";
            reading_interval = "Intervallo di lettura";
            reset_device = "Azzera dispositivo";
            restart_required = "Riavvio necessario";
            save_settings = "Salva impostazioni";
            saved_successfully = "Impostazioni salvate correttamente.";
            sec = "sec";
            serial_number = "Numero di serie";
            settings = "Impostazioni";
            start_delay = "Ritardo di avvio";
            stopped_info = "Il logger è fermo: leggere, esportare o caricare le temperature.";
            system_status = "Stato del sistema";
            total_reading_points = "Letture totali";
            trip_duration = "Durata del viaggio";
            unknown = "Sconosciuto";
            upload_error = "Errore di caricamento";
            upload_temp = "Carica temperature";
            use_dataflow = "Questo logger è gestito dall'agente Dataflow: usare Dataflow.";
            version = "Versione ";
        }

        /// <summary>
        /// The French texts put a space before colons and question marks, following French
        /// typography. That space is part of each string.
        /// </summary>
        private void French()
        {
            alarm_wrong_value = "L'alarme {0} ({1}) doit être supérieure à l'alarme {2} ({3}).";
            alerts = "Alarmes";
            by_duration = "Par durée";
            by_interval = "Par intervalle";
            configure_iplug = "Nouvel enregistreur : il est configuré avec les réglages affichés.";
            confirm_restart = "La nouvelle langue sera utilisée après un redémarrage. Redémarrer maintenant ?";
            days = "jours";
            h_alarm = "Alarme H";
            hh_alarm = "Alarme HH";
            hours = "heures";
            iplug_ready = "L'enregistreur est prêt à enregistrer.";
            l_alarm = "Alarme L";
            language = "Langue";
            ll_alarm = "Alarme LL";
            low_battery = "Batterie faible : impossible d'enregistrer les réglages";
            min = "min";
            not_detected = "non détecté";
            notes = "Notes";
            notes_1 = "Note 1";
            notes_2 = "Note 2";
            please_connect = "Veuillez connecter un enregistreur";
            proxy_error = "Les réglages du proxy ne sont pas valides.";
            proxy_settings = "Réglages du proxy";
            quit = "Quitter";
            read_temp = "Lire les températures";
            reading_interval = "Intervalle de mesure";
            reset_device = "Réinitialiser l'appareil";
            restart_required = "Redémarrage nécessaire";
            save_settings = "Enregistrer les réglages";
            saved_successfully = "Réglages enregistrés avec succès.";
            sec = "s";
            serial_number = "Numéro de série";
            settings = "Réglages";
            start_delay = "Départ différé";
            stopped_info = "L'enregistreur est arrêté : lisez, exportez ou envoyez ses températures.";
            system_status = "État du système";
            total_reading_points = "Nombre total de mesures";
            trip_duration = "Durée du trajet";
            unknown = "Inconnu";
            upload_error = "Erreur d'envoi";
            upload_temp = "Envoyer les températures";
            use_dataflow = "Cet enregistreur est géré par l'agent Dataflow : veuillez utiliser Dataflow.";
            version = "Version ";
        }

        private void Dutch()
        {
            alarm_wrong_value = "Alarm {0} ({1}) moet hoger zijn dan alarm {2} ({3}).";
            alerts = "Alarmen";
            by_duration = "Op duur";
            by_interval = "Op interval";
            configure_iplug = "Nieuwe logger: hij wordt ingesteld met de getoonde instellingen.";
            confirm_restart = "De nieuwe taal wordt na een herstart gebruikt. Nu herstarten?";
            days = "dagen";
            h_alarm = "H-alarm";
            hh_alarm = "HH-alarm";
            hours = "uren";
            iplug_ready = "De logger is klaar om te registreren.";
            l_alarm = "L-alarm";
            language = "Taal";
            ll_alarm = "LL-alarm";
            low_battery = "Batterij bijna leeg: instellingen kunnen niet worden opgeslagen";
            min = "min";
            not_detected = "niet gevonden";
            notes = "Notities";
            notes_1 = "Notitie 1";
            notes_2 = "Notitie 2";
            please_connect = "Sluit een logger aan";
            proxy_error = "De proxy-instellingen zijn ongeldig.";
            proxy_settings = "Proxy-instellingen";
            quit = "Afsluiten";
            read_temp = "Temperaturen lezen";
            reading_interval = "Meetinterval";
            reset_device = "Apparaat resetten";
            restart_required = "Herstart vereist";
            save_settings = "Instellingen opslaan";
            saved_successfully = "Instellingen zijn opgeslagen.";
            sec = "sec";
            serial_number = "Serienummer";
            settings = "Instellingen";
            start_delay = "Startvertraging";
            stopped_info = "De logger is gestopt: lees, exporteer of upload de temperaturen.";
            system_status = "Systeemstatus";
            total_reading_points = "Totaal aantal metingen";
            trip_duration = "Reisduur";
            unknown = "Onbekend";
            upload_error = "Fout bij uploaden";
            upload_temp = "Temperaturen uploaden";
            use_dataflow = "Deze logger wordt beheerd door de Dataflow-agent: gebruik Dataflow.";
            version = "Versie ";
        }

        /// <summary>
        /// These strings are in Cyrillic. The source file has to be saved in an encoding the
        /// compiler reads as Unicode, such as UTF-8, or these texts come out garbled.
        /// </summary>
        private void Russian()
        {
            // This keeps the same four placeholders, in the same order as English.
            alarm_wrong_value = "Тревога {0} ({1}) должна быть выше тревоги {2} ({3}).";
            alerts = "Тревоги";
            by_duration = "По длительности";
            by_interval = "По интервалу";
            configure_iplug = "Новый логгер: он настраивается с показанными параметрами.";
            confirm_restart = "Новый язык будет использован после перезапуска. Перезапустить сейчас?";
            days = "дн.";
            h_alarm = "Тревога H";
            hh_alarm = "Тревога HH";
            hours = "ч";
            iplug_ready = "Логгер готов к записи.";
            l_alarm = "Тревога L";
            language = "Язык";
            ll_alarm = "Тревога LL";
            low_battery = "Низкий заряд батареи: настройки нельзя сохранить";
            min = "мин";
            not_detected = "не обнаружен";
            notes = "Заметки";
            notes_1 = "Заметка 1";
            notes_2 = "Заметка 2";
            please_connect = "Подключите логгер";
            proxy_error = "Неверные настройки прокси.";
            proxy_settings = "Настройки прокси";
            quit = "Выход";
            read_temp = "Прочитать температуры";
            reading_interval = "Интервал измерений";
            reset_device = "Сбросить устройство";
            restart_required = "Требуется перезапуск";
            save_settings = "Сохранить настройки";
            saved_successfully = "Настройки успешно сохранены.";
            sec = "с";
            serial_number = "Серийный номер";
            settings = "Настройки";
            start_delay = "Задержка старта";
            stopped_info = "Логгер остановлен: прочитайте, экспортируйте или загрузите температуры.";
            system_status = "Состояние системы";
            total_reading_points = "Всего измерений";
            trip_duration = "Длительность поездки";
            unknown = "Неизвестно";
            upload_error = "Ошибка загрузки";
            upload_temp = "Загрузить температуры";
            use_dataflow = "Этим логгером управляет агент Dataflow: используйте Dataflow.";
            // This is the last assignment of the last fill method, so every field is now set for
            // Russian, as it is for the other five languages.
            version = "Версия ";
        }
    }
}
