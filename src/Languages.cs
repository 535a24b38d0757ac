/*
 * Holds the app's interface text as parallel string tables, one public static array per language,
 * with no methods. A caller picks one array and reads an entry by position, so the index carries
 * the meaning and the array chosen carries the language. For example, index 9 is "Cancel" in ENG
 * and "Отмена" in RUS, and index 11 is "Yes" and "Да". Empty strings fill positions that hold no
 * text, so later indices keep their place. Entries may contain \n line breaks and Unity rich-text
 * color tags, and these reach the text component unchanged. The arrays are built by static field
 * initializers when the class is initialized, and they share no other state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static container with no instance or behavior. Each table is a public static field that is
/// neither readonly nor const, so any code can swap a whole table or overwrite one entry at
/// runtime, and every later reader of that field sees the change. A new label is added by appending
/// it at the same position in every array. Inserting it into the middle of one table shifts all
/// later indices in that table only. For example, an entry inserted at position 9 of RUS would push
/// "Отмена" to index 10, where ENG has "Ok". The non-ASCII literals need a source encoding that
/// keeps them, such as UTF-8.
/// </summary>
public static class Languages{

	/// <summary>
	/// Russian table. Index 0 holds the language's own name, "Русский". Index 1 is "Новый проект",
	/// which adds the word for project where ENG has only "New"; the slot's meaning is what must
	/// match, not the wording. Entries 19 and 20 end in a space, which keeps them apart from any
	/// text concatenated after them. Entry 54 is empty and only holds its place, so "Папки:" stays
	/// at 55. Removing that empty string would move "Папки:" to 54, where ENG keeps "Cutting" at 53
	/// and "" at 54. Entries 89 to 91 are multi-line messages that break with \n.
	/// </summary>
	public static string[] RUS = new string[] {"Русский", "Новый проект", "Папки", "Устройства", "Сохранить проект как...", "Открыть проект", 
		"Удаление", "Удалить?", "Удалить", "Отмена", "ОК", "Да", "Нет", "Внимание!", "Папка уже существует", "Файл", "Файл уже существует! \n Перезаписать файл?", "Переписать файл?", "Ошибка",
		"Ошибка удаления файла ", "Ошибка удаления папки ", "Создать", "Новая папка", "Введите имя папки:", "Открыть", "Изменить", "Старт",
		"Закрыть", "Далее", "Функция доступна в полной версии", "Меню", "Сохранить", "Параметры", "Детали", "Обрезки", "Кромки", "Результаты", "Редактор", "Резка", "Поворот экрана",
		"Длина", "Ширина", "Листы", "Кол-во", "Наименование", "Передать", "Экспорт в PDF", "Язык", "Единицы измерения", "Помощь", "От разработчика", "Выход", "Выбор устройства", "Раскроить", "", "Папки:",
		"Рабочий стол", "Документы", "Загрузки", "Устройства", "Заказ:", "Материал:", "Толщина:", "Дата:", "Дата готовности:", "Информация:",
		"Размер листа", "Ширина реза:", "Отступ от края листа:", "Обрезки резать первыми", "Метод раскроя:", "По длине", "По ширине", "Оптимально", "Кромки", "Тип 1:", "Тип 2:",
		"", "Начальная точка:", "Количество деталей:", "Площадь деталей:", "м.кв.", "фт.кв.", "м.", "фт.",
		"мм", "Миллиметры", "Десятичные дюймы", "Дробные дюймы", "Привет! \nЕсли приложение Вам понравилось\n- поддержите разработчика -\nустановите SketchCut PRO.", "Если Вы можете помочь перевести приложение на другие языки, пожалуйста, напишите мне:\n<color=blue> translations@mail.example </color>", "Большое Спасибо всем, кто помог сделать это приложение!\nСпасибо всем, кто оставляет отзывы, кто делится идеями как сделать приложение лучше!\nСпасибо всем!",
		"Размеры будут конвертированы в", "Точность до 1 мм.", "", "", "", "", "", "Размеры листа не могут быть равны нулю!", "", "Смартфон", "Планшет / PC / Mac", "Страна", "Спасибо за Ваш выбор! \nНадеюсь, это приложение поможет в Вашей работе!",
		"ДО", "* ДО - доп. обработка. Используйте этот маркер, если эти детали, к примеру, требуется отложить.", "Обрезка", "Добавить", "Обрезок", "Режим Редактирования", "Режим Просмотра", "Добавить строку", "Удалить строку", "Есть пустые ячейки!",
		"Размеры деталей больше размеров листа!", "Ошибка чтения размеров!", "Слишком большой размер!", "Размер не может быть равен нулю!", "Поворот", "Пазы", "Отступ", "Глубина", "Тип", "", "",
		"Детали на листе", "Список деталей", "Карты раскроя", "", "Результаты раскроя", "", "Количество листов", "Площадь листа", "Площадь листов", "Кол-во используемых обрезков", "Площадь используемых остатков", "Длина резов", "Количество деталей", "Площадь деталей", "Площадь новых обрезков", "Площадь отходов",
		"Длина кромки", "Длина пазов", "Используйте iTunes для доступа к вашим файлам", "Изменены Параметры раскроя", "Изменен Список деталей", "Изменен Список обрезков", "Есть неразмещенные детали", "", "Неразмещенные детали", "" };

	/// <summary>
	/// English table. Read by position, its layout groups the slots as follows: 0 is the language
	/// name; 1 to 28 are file and dialog words; 29 is the feature notice; 30 to 53 are menu and
	/// column labels; 55 to 59 are folder locations; 60 to 65 are order header fields; 66 to 76 are
	/// cutting settings; 78 to 88 are totals, unit abbreviations and unit names; 89 to 91 are long
	/// messages; 92 to 99 cover conversion and sheet validation; 101 to 104 cover device and
	/// country choice; 105 and 106 are a marker and its key; 107 to 123 are editor labels and
	/// errors; 126 to 131 are view titles; 132 to 143 are result statistics; 144 to 150 are
	/// notices.
	/// </summary>
	public static string[] ENG = new string[] {"English", "New", "Folders", "Drives", "Save as...", "Open",
		"Delete", "Delete?", "Delete", "Cancel", "Ok", "Yes", "No", "Warning!", "Folder already exists", "File", "File already exists! \n Rewrite file?", "Rewrite file?", "Error",
		"Error deleting file ", "Error deleting folder ", "Create", "New folder", "Enter the name of the folder:", "Open", "Change", "Start", "Close", "Next", 
		"This function is available in the PRO version.", "Menu", "Save", "Parameters", "Parts", "Remains", "Edging", "Results", "Editor", "Cutting", "Screen rotation",
		"Length", "Width", "Sheets", "Qty.", "Description", "Send to", "Export to PDF", "Language", "Units", "Help", "From developer", "Exit", "Choose device", "Cutting",
		"", "Folders:", "Desktop", "Documents", "Downloads", "Drives", "Order:", "Material:", "Thickness:", "Date:", "Date of completion:", "Information:",
		"Sheet Size:", "Blade:", "Margin from the edge:", "Remains cut first", "Cutting method:", "By Length", "By Width", "Optimal", "Edging:", "Type 1:", "Type 2:",
		"", "Starting Point:", "Number of parts:", "Square of parts:", "sq.m.", "sq.ft.", "m.", "ft.",
		"mm.", "Millimeters", "Inches in decimals", "Inches in fractions", 
		"Hello. If you like this app \n- the best way to encourage the developer is \nto buy SketchCut PRO.", "If you can help me to translate SketchCut on your language - please, write to me: \n<color=blue>translations@mail.example</color>", "Many thanks to all who helped to make this App. Many thanks to all who write reviews on GooglePlay, who share ideas how to make the application better. \nThank you all!",
		"The dimensions will be converted to", "Accuracy up to 1 mm.", "", "", "", "", "", "The dimensions of the sheet can not be zero!", "", 
		"Smartphone", "Tablet / PC / Mac", "Country", "Thank you for your choice! I hope this application will help in your work!", "AP", "* AP - Additional Processing. Use this marker if these parts, for example, need to be hold over.", "Trim", "Add", "Remain", 
		"Edit mode", "View mode", "Add row", "Delete row", "There are empty cells!", "Parts are larger than the sheet!", "Error reading dimensions!", "Too large parts size!", "The size can not be zero!", "Turn", 
		"Grooves", "Margin", "Depth", "Type", "", "", "Parts on Sheet", 
		"Parts List", 
		"Cutting Diagrams", "", "Cutting results", "", "Number of sheets", "Square of sheet", "Square of all sheets", "Number of used remains", "Square of used remains", "Length of cuts", "Number of parts", "Square of parts",
		"Square of new remains", "Square of waste", "Edging length", "Grooves length", 
		"Use iTunes to get your files", "Parameters Changed", "Parts List Changed", "Remains List Changed", "Non-placed parts exists.", "", "Non-placed parts", ""};
		
	/// <summary>
	/// Portuguese table. Index 0 is "Português". The area units at 81 and 82 use superscript forms
	/// "m²" and "ft²", and the lengths at 83 and 84 have no trailing dot, where ENG uses "sq.m."
	/// and "m.". Only the text differs; the slot is the same. Index 105 holds this language's
	/// marker abbreviation "PA", and index 106 spells out that same abbreviation in its
	/// explanation. Changing one of these two entries without the other leaves the explanation
	/// naming a marker that is no longer shown. Entries 56 to 58 keep the English folder names
	/// "Desktop", "Documents" and "Downloads".
	/// </summary>
	public static string[] POR = new string[] {"Português", "Novo", "Pastas", "Drives", "Salvar como...", "Abrir", "Deletar", "Deletar?", "Deletar", "Cancelar", "Ok", "Sim", "Não", "Aviso!", "A pasta já existe", "Arquivo", "O arquivo já existe!\nReescrever arquivo?", "Reescrever arquivo?", "Erro",
		"Erro ao deletar o arquivo ", "Erro ao deletar o pasta ", "Crio", "Nova pasta", "Digite o nome da pasta:", "Abrir", "Editar", "Começar", "Fechar", "Proximo", 
		"Esta função está disponível na versão PRO.", "Menu", "Salvar", "Config", "Peças", "Permanece", "Bordas", "Resultados", "Editor", "Corterar", "Rotação da tela",
		"Compr.", "Largura", "Placas", "Quant.", "Nome", "Enviar para", "Exportar para PDF", "Língua", "Unidades", "Socorro", "Do desenvolvedor", "Sair", "Escolha o dispositivo", "Corterar",
		"", "Pastas:", "Desktop", "Documents", "Downloads", "Drives", "Ordem:", "Material:", "Espessura:", "Data:", "Data Conclusão", "Informação",
		"Dimensões da Placa:", "Lâmina:", "Distância da borda:", "Permanece cortada primeiro", "Método de corte:", "Por Compr.", "Por Largura", "Ótimizado", "Bordas:", "Tipo 1:", "Tipo 2:",
		"", "Ponto de partida:", "Quant. Peças:", "Área das Peças:", "m²", "ft²", "m", "ft",
		"mm", "Milímetros", "Polegadas decimais", "Polegadas fracionadas", 
		"Olá.\n Se você gostou do App, a melhor maneira de agradecer é comprar o\n SketchCut PRO.", "Se você pode me ajudar com a tradução do SketchCut para seu idioma, escreva para: \n<color=blue>translations@mail.example</color>", "Muito obrigado a todos que ajudaram na criação desse App.\nMuito obrigado a todos que escreveram comentários no GooglePlay e que compartilham idéias para tornar esse aplicativo melhor.\nObrigado!",
		"As dimensões serão convertidas em", "Precisão até 1 mm.", "", "", "", "", "", "As dimensões da folha não podem ser zero!", "", 
		"Smartphone", "Tablet / PC / Mac", "País", "Obrigado por sua escolha! Espero que esta aplicação ajude no seu trabalho!", "PA", "* PA - Processamento Adicional. Use este marcador se essas peças, por exemplo, precisam estar seguras.", "Aparar", "Adicionar", "Permanecer", 
		"Modo de edição", "Modo de exibição", "Adicionar linha", "Eliminar linha", "Existem células vazias!", "As peças são maiores do que a folha!", "Erro ao ler as dimensões!", "Tamanho de parte muito grande!", "O tamanho não pode ser zero!", "Girar", 
		"Sulcos", "Margem", "Profundidade", "Tipo", "", "", "Peças na Placa", 
		"Lista das Peças", 
		"Plano de Corte", "", "Resultados de corte", "", "Quant. Placas", "Área da Placa", "Área das Placas", "Quant. de permanece usadas", "Square de permanece usadas", "Comprimento de cortes", "Quant. Peças", "Área das Peças",
		"Área dos Recortes", "Área de Desperdício", "Compr. Bordas", "Compr. Sulcos", 
		"Use o iTunes para obter seus arquivos", "Parâmetros Alterados", "Lista das Peças Alterada", "Lista das Permanece Alterada", "Nem todas as pecas são cortadas", "", "Peças não colocadas", ""};
		
	/// <summary>
	/// Spanish table. Index 0 is "Español". Several result labels from 132 to 143 end with a colon
	/// here, for example "Cantidad de tableros:" at 132, while the ENG entries at those positions
	/// have none ("Number of sheets"). Any colon therefore comes from the table text itself, and
	/// tables differ in whether it appears. Index 105 is the marker "PA", and 106 begins "* PA -"
	/// to explain it, so the two entries move together. Entries 19 and 20 keep the trailing space
	/// found in the other tables at those positions.
	/// </summary>
	public static string[] SPN = new string[] {"Español", "Nuevo", "Carpetas", "Drives", "Salvar como...", "Abrir", "Borrar", "¿Borrar?", "Borrar", "Cancelar", "Ok", "Sí", "No", "Advertencia!", "La carpeta ya existe", "Archivo", "¡El archivo ya existe!\n Reescribir el archivo?", "Reescribir el archivo?", "Error",
		"Error al eliminar el archivo ", "Error al eliminar la carpeta ", "Crear", "Nueva carpeta", "Ingrese el nombre de la carpeta:", "Abrir", "Cambio", "Comienzo", "Cerca", "Next", 
		"Esta función está disponible en la versión PRO.", "Menú", "Salvar", "Parámetros", "Partes", "Permanece", "Bordes", "Resultados", "Editor", "Corte", "Rotacion de pantalla",
		"Largo", "Ancho", "Tableros", "Cantidad", "Nombre", "Enviar a", "Exportar a PDF", "Idioma", "Unidades", "Ayuda", "Del desarrollador", "Salir", "Elige el dispositivo", "Corte",
		"", "Carpetas:", "Desktop", "Documentos", "Downloads", "Drives", "Orden:", "Material:", "Espesor:", "Fecha:", "Fecha para entrega:", "Información:",
		"Tamaño del tablero:", "Grosor hoja de la Sierra:", "Desplazamiento desde el borde:", "Permanece cortado primero", "Método de corte:", "Largo de corte", "Ancho de corte", "Optimo", "Bordes:", "Tipo 1:", "Tipo 2:",
		"", "Punto de partida:", "Cantidad de Piezas:", "Superficie de las piezas:", "sq.m.", "sq.ft.", "m.", "ft.",
		"mm.", "Milímetros", "Pulgadas decimales", "Pulgadas fraccionales", 
		"Hola.\nSi te gusta esta aplicación, la mejor manera de alentar al desarrollador es comprar\n SketchCut PRO.", "Si puede ayudarme a traducir SketchCut a su idioma, escríbame: \n <color=blue>translations@mail.example</color>", "Muchas gracias a todos los que ayudaron a hacer esta aplicación.\nMuchas gracias a todos los que escriben reseñas en GooglePlay, quienes comparten ideas sobre cómo mejorar la aplicación. \nGracias a todos!",
		"Las dimensiones se convertirán a", "Precisión hasta 1 mm.", "", "", "", "", "", "Las dimensiones de la hoja no pueden ser cero!", "", 
		"Smartphone", "Tableta / PC / Mac", "País", "Gracias por tu elección! Espero que esta aplicación te ayude en tu trabajo!", "PA", "* PA - Procesamiento adicional. Use este marcador si estas partes, por ejemplo, necesitan ser retenidas.", "Recorte", "Añadir", "Permanece", 
		"Modo de edición", "Modo de vista", "Añadir fila", "Borrar fila", "Hay celdas vacías!", "Las piezas son más grandes que la hoja!", "Error al leer las dimensiones!", "Tamaño de piezas demasiado grande!", "El tamaño no puede ser cero!", "Rotar", 
		"Surcos", "Margen", "Profundidad", "Tipo", "", "", "Piezas en el tablero", 
		"Lista de piezas", 
		"Esquema de corte", "", "Resultados de corte", "", "Cantidad de tableros:", "Superficie del Tablero:", "Superficie tableros:", "Cantidad de remanentes usados:", "Superficie de remanentes usados:", "Distancia total cortada:", "Cantidad de Piezas:", "Superficie de las piezas:",
		"Superficie de nuevos remanentes:", "Superficie de desperdicio:", "Largo de bordes", "Largo de surcos", 
		"Usa iTunes para obtener tus archivos", "Parámetros cambiado", "La lista de piezas ha cambiado", "La lista de Permanece cambiado", "Piezas no colocadas existen.", "", "Piezas no colocadas", ""};
		
	/// <summary>
	/// Hebrew table. Its entries are written in a right-to-left script, several with vowel points.
	/// Index 93 contains a double quote inside the text, escaped as \" so that the literal does not
	/// end early. Removing the backslash would break compilation of the whole array. The contact
	/// message at index 90 carries no &lt;color&gt; tag, unlike the ENG entry at that position.
	/// Entries 56 to 58 stay in English, and the unit abbreviations at 81 to 85 use Latin letters
	/// such as "sq.m" and "mm.". Index 105 is "AP", and 106 opens with "* AP -".
	/// </summary>
	public static string[] IZR = new string[] {"עברית", "חָדָשׁ", "תיקיות", "כוננים", "שמור כ...", "לִפְתוֹחַ", "לִמְחוֹק", "לִמְחוֹק?", "לִמְחוֹק", "לְבַטֵל", "בסדר", "כן", "לא", "אַזהָרָה!", "התיקייה כבר קיימת", "קוֹבֶץ", "קובץ כבר קיים! לשכתב את הקובץ?", "לשכתב את הקובץ?", "שְׁגִיאָה",
		"שגיאה במחיקת הקובץ ", "שגיאה במחיקת התיקייה ", "לִיצוֹר", "תיקייה חדשה", "הזן את שם התיקייה:", "לִפְתוֹחַ", "שינוי", "הַתחָלָה", "לִסְגוֹר", "הַבָּא", 
		"פונקציה זו זמינה בגירסת PRO.", "תַפרִיט", "להציל", "הגדרות", "חלקים", "שרידים", "פזה & חריצים", "תוצאות", "עוֹרֵך", "גְזִירָה", "סיבוב מסך",
		"אורך", "רוחב", "גיליונות", "כמות", "שֵׁם", "שלח אל", "שמור ב-PDF", "שפה", "יחידות מידה", "עֶזרָה", "ממפתח", "יְצִיאָה", "בחר התקן", "גְזִירָה",
		"", "תיקיות:", "Desktop", "Documents", "Downloads", "כוננים", "הזמנה", "חומר", "עובי", "תאריך", "מוכן ל", "מֵידָע:", 
		"מידת גיליון", "עובי של חיתוך המסור", "שוליים חיצוניים", "שרידים חתכו תחילה", "שיטת חיתוך", "לפי אורך", "לפי רוחב", "אופטימלי", "מתוח:", "סוג 1", "סוג 2",
		"", "נקודת התחלה", "כמות חלקים", "שטח חלקים", "sq.m", "sq.ft.", "m.", "ft.",
		"mm.", "מילימטרים", "סנטימטר עשרוני", "אינצ'ים ושברים", 
		"שלום. אם אהבת את התוכנה - הדרך הטובה ביותר להודות לנו  - לרכוש SketchCut PRO", "אם הנך יכול לעזור בתרגום של תוכנה לשפות אחרות, אנא צרו איתנו קשר: translations@mail.example", "תורה רבה לכל המשתתפים בפיתוח של אפליקצייה. תודה על תגובות ב-GooglePlay, רעיונות והצעות בקשר לשיפור האפליקצייה. תודה לכולם.",
		"הממדים יומרו ל", "דיוק עד 1 מ\"מ.", "", "", "", "", "", "גודל הגיליון אינו יכול להיות אפס!", "", 
		"טלפון חכם", "מחשב לוח / PC / Mac", "מדינה", "תודה על בחירתך! אני מקווה יישום זה יעזור בעבודה שלך!", "AP", "* AP - עיבוד נוסף. השתמש סמן זה אם חלקים אלה, למשל, צריך להיות להחזיק מעמד.", "מְטוּפָּח", "לְהוֹסִיף", "לְהִשָׁאֵר", 
		"מצב עריכה", "מצב צפייה", "להוסיף שורה", "מחק שורה", "יש תאים ריקים!", "חלקים גדולים מהגיליון!", "שגיאה בקריאת מידות!", "גודל חלקים גדולים מדי!", "הגודל לא יכול להיות אפס!", "סיבוב", 
		"חריצים", "מתח", "עוֹמֶק", "סוג", "", "", "חלקים על גליון", 
		"רשימת חלקים", 
		"מפת חיתוך", "", "תוצאות חיתוך", "", "כמות גיליונות", "שטח גיליון", "שטח גיליונות", "מספר שרידים משומשים", "ריבוע של שרידים משומשים", "אורך חיתוכים", "כמות חלקים", "שטח חלקים",
		"שטח שאריות", "שטח פסולת", "אורך קנט.", "אורך החריצים", 
		"השתמש ב- iTunes כדי לקבל את הקבצים שלך", "פרמטרים השתנו", "רשימת החלקים השתנתה", "רשימת השרידים שונתה", "חלקים שאינם ממוקמים קיימים.", "", "חלקים שאינם ממוקמים", ""};
		
	/// <summary>
	/// German table. The index order matches the other tables.
	/// </summary>
	public static string[] GER = new string[] {"Deutsche", "Neu", "Ordner", "Fährt", "Speichern als...", "Öffnen", "Löschen", "Löschen?", "Löschen", "Stornieren", "Ok", "Ja", "Nein", "Warnung!", "Ordner existiert bereits", "Datei", "Die Datei existiert bereits! \n Datei umschreiben?", "Datei umschreiben?", "Error",
		"Fehler beim Löschen der Datei ", "Fehler beim Löschen des Ordners ", "Erstellen", "Neuer Ordner", "Geben Sie den Ordnernamen ein:", "Öffnen", "Andern", "Anfang", "Schließen", "Nächste", 
		"Diese Funktion ist in der PRO-Version verfügbar.", "Menü", "Speichern", "Parametern", "Teile", "Überreste", "Kanten", "Ergebnisse", "Editor", "Schneiden", "Bildschirm Rotation",
		"Länge", "Breite", "Platten", "Menge", "Name", "Senden an", "Als PDF exportieren", "Sprache", "Maßeinheiten", "Hilfe", "Vom Entwickler", "Ausgang", "Gerät auswählen", "Schneiden", 
		"", "Ordner:", "Desktop", "Documents", "Downloads", "Fährt", "Auftrag:", "Material:", "Dicke:", "Datum:", "Fertigungsdatum:", "Information:", 
		"Plattenformat:", "Sägeblatt:", "Rand:", "Überreste zuerst schneiden", "Schneidmethode:", "Längs", "Quer", "Optimum", "Kanten:", "Typ 1:", "Typ 2:",
		"", "Startpunkt:", "Anzahl Teile:", "Fläche Teile:", "m²", "ft²", "m.", "ft.",
		"mm", "Millimeter", "Dezimalzoll", "Bruchzoll", 
		"Hallo. Wenn Sie diese App mögen - der beste Weg, um den Entwickler zu ermutigen,\n ist SketchCut PRO zu kaufen.", "Wenn Sie mir helfen können, SketchCut in Ihrer Sprache zu übersetzen - schreiben Sie mir bitte: \n <color=blue>translations@mail.example</color>", "Vielen Dank an alle, die geholfen haben, diese App zu machen.\nVielen Dank an alle, die Bewertungen auf GooglePlay schreiben und Ideen austauschen, um die Anwendung zu verbessern.\nDanke euch allen!",
		"Die Dimensionen werden in", "Genauigkeit bis zu 1 mm.", "", "", "", "", "", "Die Abmessungen des Blattes dürfen nicht Null sein!", "", 
		"Smartphone", "Tablet / PC / Mac", "Land", "Danke für Ihre Wahl! Ich hoffe, dass diese Anwendung bei Ihrer Arbeit helfen wird!", "ZV", "* ZV - Zusätzliche Verarbeitung Verwenden Sie diesen Marker, wenn diese Teile zum Beispiel festgehalten werden müssen.", "Trimmen", "Hinzufügen", "Überrest", 
		"Edit mode", "View mode", "Zeile hinzufügen", "Zeile löschen", "Es gibt leere Zellen!", "Teile sind größer als das Blatt!", "Fehler beim Lesen von Dimensionen!", "Zu große Teilegröße!", "Die Größe darf nicht Null sein!", "Drehen", 
		"Nuten", "Rand", "Tiefe", "Typ", "", "", "Teile auf Platte", 
		"Zeige Teile", 
		"Schnittschema", "", "Schneidergebnisse", "", "Anzahl Plätten", "Plattenfläche:", "Gesamte Plattenfläche:", "Anzahl der verwendeten Überreste", "Fläche oder verwendeten Überreste", "Schnittlängen:", "Anzahl Teile:", "Fläche Teile:",
		"Fläche der neuen Überreste:", "Fläche Verschnitt:", "Kantenlängen", "Nutenlängen", 
		"Verwenden Sie iTunes, um Ihre Dateien zu erhalten", "Parametern wurden geändert", "Teileliste wurde geändert", "Überresteliste wurde geändert", "Nicht platzierte Teile sind vorhanden.", "", "Nicht platzierte Teile", ""};
		
	/// <summary>
	/// Turkish table. Index 0 is "Türk". Index 106 is a short key, "* Eİ - Ek İşleme.", which names
	/// the marker "Eİ" from index 105 without the longer usage hint that ENG gives at 106. Both
	/// entries must change together. Index 93, "1 mm'ye kadar doğruluk", contains a straight
	/// apostrophe, which needs no escaping inside a C# string literal. Some other entries use the
	/// typographic ’ instead. Entries 56 to 59 keep the English "Desktop", "Documents", "Downloads"
	/// and "Drives", while index 3 is the Turkish "Sürücü".
	/// </summary>
	public static string[] TRK = new string[] {"Türk", "Yeni", "Klasörler", "Sürücü", "Farklı Kaydet...", "Açık", "Silmek", "Silmek?", "Silmek", "İptal Et", "Tamam", "Evet", "Hayır", "Uyarı!", "Klasör zaten mevcut", "Dosya", "Dosya zaten mevcut! \n Dosyayı yeniden yazmanız mı gerekiyor?", "Dosyayı tekrar yazmanız için gerekiyor mu?", "Hata",
		"Dosya silinirken hata oluştu ", "Klasör silinirken hata oluştu ", "Oluştur", "Yeni klasör", "Klasör adını girin:", "Açık", "Değişiklik", "Başla", "Kapat", "Sonraki", 
		"Bu işlev PRO sürümünde mevcuttur.", "Menü", "Kaydet", "Ayarlar", "Parçalar", "Kesimleri", "Kenarlar", "Sonuçlar", "Editör", "Kesim", "Ekran döndürme",
		"Uzunluk", "Genişlik", "Levha", "Adet", "Isim", "Gönderildi", "PDF’ye Gönder", "Dil", "Ölçü birimleri", "Yardım et", "Geliştiriciden", "Çıkış", "Cihazı seçin", "Kesim",
		"", "Klasörler:", "Desktop", "Documents", "Downloads", "Drives", "Sipariş:", "Levha Tipi:", "Kalınlık:", "Tarih:", "Bitiş Tarihi:", "Bilgi:",
		"Levha Ölçüsü:", "Testere Bıçağı:", "Kenarından Dengele:", "Kalıntılar önce kesilir", "Kesme yöntemi:", "Uzunluk Yönü", "Genişlik Yönü", "En Uygunu", "Kenarlar:", "Tip 1:", "Tip 2:",
		"", "Başlangıç noktası:", "Parça Sayısı:", "Parça Alanı:", "m²", "ft²", "m", "ft",
		"mm", "Milimetre", "Ondalık inç", "Kesirli inçler", 
		"Merhaba.\nUygulamayı beğendiyseniz SketchCut PRO satın alarak bize yardımcı olabilirsiniz.", "SketchCut’ı kendi dilinize çevirmek için bana yardımcı olmak isterseniz lütfen  \n<color=blue>translations@mail.example</color> adresine mail atınız.", "Uygulamayı yaparken yardım eden, Googleplay’de görüşlerini bildiren, uygulamayı geliştirmek için fikir paylaşan herkese çok teşekkürler.",
		"Boyutlar dönüştürülecek", "1 mm'ye kadar doğruluk", "", "", "", "", "", "Sayfanın boyutları sıfır olamaz!", "", 
		"Akıllı Telefon", "Tablet / PC / Mac", "ülke", "Seçiminiz için teşekkür ederiz! Umarım bu başvuru işinizde yardımcı olacaktır!", "Eİ", "* Eİ - Ek İşleme.", "Trim", "Eklemek", "Kesim", 
		"Düzenleme modu", "Görüntüleme modu", "Satır ekle", "Satır silmek", "Boş hücreler var!", "Parçalar bölümden daha büyük!", "Boyut okunurken hata oluştu!", "Çok büyük parçalar!", "Boyut sıfır olamaz!", "Döndür",
		"Oluklar", "Kenar", "Derinlik", "Tip", "", "", "Levhadaki Parçalar", 
		"Parça Listesi", 
		"Kesim Şeması", "", "Kesme sonuçları", "", "Levha Sayısı:", "Levha Alanı:", "Tüm levha alanı:", "Kullanılan kesimleri sayısı:", "Kullanılan kesimleri kareler:", "Kesim Boyu:", "Parça Sayısı:", "Parça Alanı:",
		"Yeni kesimleri:", "Atık karesi:", "Kenar boy.", "Oluklar boy", 
		"Dosyalarınızı almak için iTunes'u kullanın", "Değiştirilen Ayarlar", "Değiştirildi Parça Listesi ", "Değiştirilen kesimleri Listesi", "Yerleştirilmemiş parçalar var.", "", "Yerleştirilmemiş parçalar", ""};
		
	/// <summary>
	/// French table. Index 0 is "Français". Index 106 starts with the English phrase "* AP -
	/// Additional Processing." followed by French text, and index 105 is "AP", so the abbreviation
	/// matches its key. Several statistics labels from 132 to 139 end in a colon, as in the Spanish
	/// table. The change notices at 145 to 147 are full sentences such as "Les paramètres ont été
	/// modifiés". Their ENG counterparts are short phrases, which affects the space the text needs
	/// when displayed. Entries 19 and 20 keep their trailing space.
	/// </summary>
	public static string[] FRN = new string[] {"Français", "Nouveau", "Dossiers", "Disques", "Sauver sous...", "Ouvrir", "Supprimer", "Supprimer?", "Supprimer", "Effacer", "Ok", "Oui", "Non", "Attention!", "Le dossier existe déjà", "Fichier", "Le fichier existe déjà! \n Réécrire le fichier?", "Réécrire le fichier?", "Erreur",
		"Erreur de suppression du fichier ", "Erreur de suppression du dossier ", "Créer", "Nouveau dossier", "Entrez le nom du dossier:", "Ouvrir", "Changement", "Début", "Fermer", "Suivant", 
		"Cette fonction est disponible en version PRO.", "Menu", "Enregistrer", "Paramètres", "Pieces", "Restes", "Bordures", "Résultats", "Éditeur", "Coupe", "Rotation de l'écran",
		"Longueur", "Largeur", "Panneau", "Nombre", "Nom", "Envoyer à", "Export en PDF", "La langue", "Unités de mesure", "Aidez-moi", "Du développeur", "Sortie", "Choisissez un appareil", "Coupe",
		"", "Dossiers:", "Desktop", "Documents", "Downloads", "Disques", "Commande:", "Matériau:", "Épaisseur:", "Date:", "Date d'achévement:", "Information:",
		"Dimension Panneau:", "Lame:", "Affranchissement:", "Reste coupé en premier", "Méthode de coupe:", "Par longueur", "Par largeur", "Optimal", "Bordure:", "Type 1:", "Type 2:",
		"", "Point de départ:", "Nombre de pieces:", "Carré de pièces:", "m²", "ft²", "m", "ft",
		"mm", "Millimètres", "Pouces décimaux", "Pouces fractionnaires", 
		"Bonjour.\nSi vous aimez cette application - la meilleure façon d'encourager le développeur est d'acheter \nSketchCut PRO.", "Si vous pouvez m'aider à traduire SketchCut dans votre langue, veuillez m'écrire: \n<color=blue>translations@mail.example</color>", "Un grand merci à tous ceux qui ont contribué à faire de cette appli.\nUn grand merci à tous ceux qui écrivent des critiques sur GooglePlay, qui partagent des idées pour améliorer l'application.\nMerci à tous!",
		"Les dimensions seront converties en", "Précision jusqu'à 1 mm.", "", "", "", "", "", "Les dimensions de la feuille ne peuvent pas être nulles!", "", 
		"Smartphone", "Tablette / PC / Mac", "Pays", "Merci pour votre choix! J'espère que cette application vous aidera dans votre travail!", "AP", "* AP - Additional Processing. Utilisez ce marqueur si ces parties, par exemple, doivent être maintenues.", "Réduire", "Ajouter", "Rester", 
		"Mode édition", "Mode d'affichage", "Ajouter une rangée", "Supprimer rangée", "Il y a des cellules vides!", "Les pièces sont plus grandes que la feuille!", "Erreur lors de la lecture des dimensions", "Trop grande taille des pièces!", "La taille ne peut pas être nulle!", "Tourner",
		"Rainures", "Marge", "Profond", "Type", "", "", "Pièces sur panneau", 
		"Liste de coupe", 
		"Schéma de coupe", "", "Résultats de coupe", "", "Nombre de panneaux:", "Carré de panneau:", "Carré de tous les panneaux:", "Nombre de restes usés:", "Carré de restes usés:", "Longueur de coupe:", "Nombre de pieces:", "Carré de pieces:",
		"Carré de nouveaux restes", "Carré de déchets", "Longueur de chants", "Longueur des rainures", 
		"Utilisez iTunes pour obtenir vos fichiers", "Les paramètres ont été modifiés", "La liste de pièces a été modifiée", "La liste de restes a été modifiée", "Les pièces non placées existent.", "", "Pièces non-placées", ""};
		
	/// <summary>
	/// Czech table. Index 0 is "Česky". The marker at index 105 is "DZ", and index 106 begins "* DZ
	/// -" to explain it. Index 59 is "Pohony" while index 3 is "Disky", so the two drive labels in
	/// this table differ in wording even though ENG uses "Drives" for both. Entries 56 to 58 stay
	/// in English. Index 139, "Plocha Dílů", has no colon, while its neighbours 132 to 138 end in
	/// one; the text is shown as stored.
	/// </summary>
	public static string[] CZH = new string[] {"Česky", "Nový", "Složky", "Disky", "Uložit jako...", "Otevřít", "Vymazat", "Vymazat?", "Vymazat", "Zrušit", "Ok", "Ano", "Ne", "Varování!", "Složka již existuje", "Soubor", "Soubor již existuje! \n Přepsat soubor?", "Přepsat soubor?", "Chyba",
		"Chyba při mazání souboru ", "Chyba při mazání složky ", "Vytvořit", "Nová složka", "Zadejte název složky:", "Otevřít", "Změna", "Start", "Zavřít", "Další",
		"Tato funkce je k dispozici ve verzi PRO.", "Menu", "Uložit", "Nastavení", "Díly", "Zbytky", "Hrany", "Výsledky", "Editor", "Řezání", "Rotace obrazovky",
		"Délka", "Šířka", "Desky", "Množství", "Název", "Odeslat do", "Export do PDF", "Jazyk", "Jednotky měření", "Pomoc", "Od vývojáře", "Odejít", "Vyberte zařízení", "Řezání",
		"", "Složky:", "Desktop", "Documents", "Downloads", "Pohony", "Objednávka:", "Materiál:", "Tloušťka:", "Datum:", "Datum Přípravy:", "Informace:",
		"Rozměr Desky:", "Ostří:", "Okraj :", "Zbytky musí být nejprve vyříznuty", "Metoda řezání:", "Směr Podél", "Směr Našíř", "Optimální", "Hrany:", "Typ 1:", "Typ 2:",
		"", "Výchozí bod:", "Počet Dílů:", "Plocha dílů:", "m²", "ft²", "m", "ft",
		"mm", "Milimetry", "Desítkové palce", "Frakční palce", 
		"Ahoj.\nPokud se vám tato aplikace líbí - nejlepší způsob, jak podpořit vývojáře, je koupit\nSketchCut PRO.", "Pokud mi pomůžete přeložit SketchCut do vašeho jazyka - napište mi prosím: \n<color=blue>translations@mail.example</color>", "Mnohokrát děkuji všem, kteří pomohli tuto aplikaci vytvořit.\nDěkuji všem, kteří píší recenze na GooglePlay, kteří sdílejí nápady, jak zlepšit aplikaci.\nDěkujeme všem!",
		"Rozměry budou převedeny na", "Přesnost až do 1 mm.", "", "", "", "", "", "Rozměry listu nemohou být nulové!", "", 
		"Smartphone", "Tablet / PC / Mac", "Země", "Děkujeme za vaši volbu! Doufám, že tato aplikace pomůže ve vaší práci!", "DZ", "* DZ - Další Zpracování. Použijte tuto značku, pokud je třeba tyto části například držet.", "Trimovat", "Přidat", "Zbytek", 
		"Režim úprav", "Režim zobrazení", "Přidat řádek", "Smazat řádek", "Jsou prázdné buňky!", "Části jsou větší než list!", "Chyba při čtení dimenzí!", "Příliš velká velikost dílů!", "Velikost nemůže být nula!", "Otočit",
		"Drážky", "Okraj", "Hloubka", "Typ", "", "", "Díly na desce", 
		"Seznam Dílů", 
		"Řezný Plán", "", "Řezání výsledků", "", "Počet Desek:", "Plocha deska:", "Plocha desky:", "Počet použitých zbytků:", "Plocha použitých zbytků:", "Délka Řezu:", "Počet Dílů:", "Plocha Dílů",
		"Plocha nových zbytků", "Plocha odpadu", "Délka Hran", "Délka drážky", 
		"Použijte iTunes k získání souborů", "Nastavení byly změněny", "Seznam dílů byl změněn", "Seznam zbytků byl změněn", "Nevystavené Dílů existují.", "", "Neumístěné díly", ""};
		
	/// <summary>
	/// Bulgarian table. Index 0 is "Български". Index 3, "Дискове ", ends in a space that index 59,
	/// "Дискове", does not have. Any trimming or string comparison on these two entries treats them
	/// as different. Index 26 is the Latin "Start", and index 27 is "Отказ", the same word used at
	/// 9 for cancel. The marker at 105 is "ДО", which reuses the Cyrillic abbreviation found in RUS
	/// and UKR. Index 106 expands it as "Допълнителна обработка".
	/// </summary>
	public static string[] BLG = new string[] {"Български", "Нов", "Папки", "Дискове ", "Запази като...", "Отвори", "Изтриване", "Изтриване?", "Изтриване", "Отказ", "Добре", "Да", "Не", "Внимание!", "Папката вече съществува", "Файл", "Файл вече съществува! \n Презаписване на файл?", "Презаписвате ли файла?", "Грешка",
		"Грешка при изтриването на файла ", "Грешка при изтриването на папката ", "Създавам", "Нова папка", "Въведете името на папката:", "Отвори", "Промени", "Start", "Отказ", "Продължи", 
		"Тази функция се предлага в версия PRO.", "Меню", "Запази", "Настройки", "Детайли", "Останки", "Кантове", "Резултати", "Редактор", "Рязане", "Ротация на екрана",
		"Дължина", "Ширина", "Листи", "Брой", "Име", "Изпрати", "Извлечи в PDF", "Език", "Мерни единици", "Помощ", "От разработчик", "Изход", "Изберете устройство", "Рязане",
		"", "Папки:", "Desktop", "Documents", "Downloads", "Дискове", "Поръчка:", "Материал:", "Дебелина:", "Дата:", "Готово до:", "Информация:",
		"Размер на листа:", "Дебелина на сряза:", "Разстояние от края:", "Останки трябва да бъдат отрязани първо", "Метод на рязане:", "По Дължина", "По Ширина", "Оптимално", "Кант:", "Тип 1:", "Тип 2:",
		"", "Начална точка:", "Брой на детайлите:", "Площ на детайлите:", "м²", "фт²", "м", "фт",
		"мм", "Милиметри", "Десетични инчове", "Фракциони инчове", 
		"Здравейте.\nАко приложението Ви е харесало-най-добрият начин да Благодарите е като купите \nSketchCut PRO.", "Ако вие можете да помогнете да преведем приложението на друг език,пишете ми: \n<color=blue>translations@mail.example</color>", "Голямо Благодаря на всички, които помогнаха да направим това приложение.\nГолямо Благодаря на всички, които оставиха отзиви в Google.Play, които даваха идеи, как да направим приложение то по-добро!",
		"Размерите ще бъдат преобразувани в", "Точност до 1 мм.", "", "", "", "", "", "Размерите на листа не могат да бъдат нула!", "", 
		"Smartphone", "Tablet / PC / Mac", "Държава", "Благодаря ви за Вашия избор. Надявам се, че приложението ще ви помогне в бизнеса ви.", "ДО", "* ДО - Допълнителна обработка. Използвайте този маркер, ако тези части, например, трябва да бъдат задържани.", "Подряз", "Добави", "Обрезок", 
		"Режим на редактиране", "Режим на преглед", "Добавете ред", "Изтриване на ред", "Има празни клетки!", "Детайли са по-големи от листа!", "Грешка при четенето на размери", "Твърде големи размери!", "Размерът не може да бъде нула!", "Завъртане",
		"Слотове", "Отстъп", "Дълбочина", "Тип", "", "", "Детайли на листа", 
		"Списък на детайлите", 
		"Схема за рязане", "", "Режещи резултати", "", "Брой  листи:", "Площ на листа:", "Площ на листите:", "Брой на използваните остатъци:", "Площ на използваните остатъци:", "Дължина на срязовете:", "Брой на детайлите:", "Площ на детайлите:",
		"Площ от нови остатъци", "Площ на отпадъка:", "Дължина на канта", "Дължина на слотове", 
		"Използвайте iTunes, за да получите вашите файлове", "Параметрите са променени", "Списъкът детайлите е променен", "Списъкът останки е променен", "Не са разположени детайлите.", "", "Непоставени части", ""};
		
	/// <summary>
	/// Dutch table. Index 0 is "Nederlands". The marker at index 105 is "AV", and index 106
	/// explains it as "Aanvullende Verwerking", so both must change together. Index 15 uses "File"
	/// and index 2 uses "Folders", both borrowed from English, while index 22 builds "Nieuwe
	/// folder" from the same word. Index 82 holds the area unit abbreviation shown for feet. Index
	/// 126, "Onderdelen op dit Paneel", is longer than the ENG "Parts on Sheet", which matters for
	/// any fixed-width label that shows it.
	/// </summary>
	public static string[] HOL = new string[] {"Nederlands", "Nieuwe", "Folders", "Drives", "Opslaan als...", "Open", "Verwijder", "Verwijderen?", "Verwijder", "Annuleer", "Ok", "Ja", "Nee", "Waarschuwing!", "Folder bestaat al", "File", "File bestaat al! \n File herschrijven?", "File herschrijven?", "Fout",
		"Fout bij verwijderen file ", "Fout bij verwijderen folder ", "Creëren", "Nieuwe folder", "Voer de naam van de folder in:", "Open", "Verandering", "Begin", "Dicht", "Volgende",
		"Deze functie is beschikbaar in PRO-versie.", "Menu", "Opslaan", "Instellingen", "Onderdelen", "Residuen", "Rand", "Resultaten", "Editor", "Snijdend", "Schermrotatie",
		"Lengte", "Breedte", "Sheets", "Aantal", "Naam", "Verzenden naar", "Exporteer naar PDF", "Taal", "Meeteenheden", "Helpen", "Van ontwikkelaar", "Beëindigen", "Kies apparaat", "Snijdend",
		"", "Folders:", "Desktop", "Documents", "Downloads", "Drives", "Bestelling:", "Materiaal:", "Dikte:", "Datum:", "Deadline:", "Informatie:",
		"Afmetingen Paneel:", "Zaagblad:", "Offset van de rand:", "Residuen worden eerst gesneden", "Snijden methode:", "Lengte Richting", "Dwars Richting", "Optimaal", "Randen:", "Type 1:", "Type 2:",
		"", "Startpunt:", "Aantal onderdelen:", "Oppevlakte van de onderdelen:", "m²", "sft²", "m", "ft",
		"mm", "Millimeters", "Decimale inches", "Fractionele inches", 
		"Hallo.\nBevalt de app? De beste manier om ons te steunen is door  - \n SketchCut PRO aan te schaffen.", "Indien je wil meewerken aan de vertaling van SketchCut , mag u me altijd mailen  - : \n<color=blue>translations@mail.example</color>", "Dank aan iedereen die meehielp aan de app.\nBedankt voor de reviews op GooglePlay en bedankt aan iedereen die zijn verbeter ideeën doorgegeven heeft. \nBedankt Iedereen!",
		"De dimensies worden geconverteerd naar", "Nauwkeurigheid tot 1 mm.", "", "", "", "", "", "De afmetingen van het vel kunnen niet nul zijn!", "", 
		"Smartphone", "Tablet / PC / Mac", "Land", "Bedankt voor je keuze! Ik hoop dat deze applicatie zal helpen in je werk!", "AV", "* AV - Aanvullende Verwerking. Gebruik deze markering als deze delen bijvoorbeeld moeten worden vastgehouden.", "Trimmen", "Toevoegen", "Residue", 
		"Bewerkings modus", "Weergave modus", "Rij toevoegen", "Verwijder rij", "Er zijn lege cellen!", "Onderdelen zijn groter dan het vel!", "Fout bij het lezen van dimensies!", "Te grote onderdelengrootte!", "De grootte kan niet nul zijn!", "Roteren",
		"Grooves", "Marge", "Diepte", "Type", "", "", "Onderdelen op dit Paneel", 
		"Onderdelenlijst", 
		"Snijschema", "", "Resultaten afsnijden", "", "Aantal Panelen:", "Oppervlakte van het Paneel:", "Oppervlakte van de Panelen:", "Aantal gebruikt Residuen:", "Oppervlakte van de gebruikt Residuen:", "Snijlengte:", "Aantal onderdelen:", "Oppevlakte van de onderdelen:",
		"Oppervlakte van de Snede:", "Oppervlakte Verlies:", "Lengte van de kanten.", "Groeven lengte", 
		"Gebruik iTunes om uw bestanden op te halen", "Instellingen gewijzigd", "Onderdelenlijst gewijzigd", "Residuen lijst gewijzigd", "Niet-geplaatste onderdelen bestaan.", "", "Niet geplaatste delen", ""};
		
	/// <summary>
	/// Uzbek table. Indices 10 and 11 both hold "Xa", and indices 9 and 12 both hold "Yõq". Buttons
	/// that read the OK and Yes slots therefore show the same word, as do the Cancel and No slots.
	/// The marker at index 105 is the single letter "Q", and index 106 opens with "* Q -" to
	/// explain it. Entries 56 to 59 stay in English. Index 2 is "Folders", and index 22, "Yangi
	/// folder", reuses that word.
	/// </summary>
	public static string[] UZB = new string[] {"English", "Yangi", "Folders", "Disklar", "...dek saqlash", "Ochish", "O'chir", "Yo'q qilish??", "O'chir", "Yõq", "Xa", "Xa", "Yõq", "Ogohlantirish!", "Folder allaqachon mavjud", "Fayl", "Fayl allaqachon mavjud! \n Faylni qayta yozib olasizmi?", "Faylni qayta yozish kerakmi?", "Xato",
		"Faylni o'chirishda xato ", "Folder o'chirishda xato ", "Yaratmoq", "Yangi folder", "Folder nomini kiriting:", "Ochish", "O'zgartirish", "Boshlang", "Yoping", "Keyingisi", 
		"Ushbu funktsiya PRO versiyasida mavjud.", "Menyu", "Saqlash", "Sozlamalar", "Detallar", "Qoldiqlar", "Kromkalar", "Natija", "Tahrirlovchisi", "Kesish", "Ekranni aylantirish",
		"Uzunligi", "Eni", "Sheets", "Soni", "Ism", "Yuborish", "PDF ga export", "Til", "O'lchov birliklari", "Yordam", "Ishlab chiquvchidan", "Chiqasizmi", "Qurilmani tanlang", "Kesish",
		"", "Folders:", "Desktop", "Documents", "Downloads", "Drives", "Buyurtma:", "Material:", "Qalinligi:", "Sana:", "Gacha tayyorlash:", "Ma `lumot:",
		"Listning Õlchami:", "Arra xaqqi:", "Chetidan olish:", "Qolganlarning birinchi qismi kesiladi", "Chiqib ketish usuli:", "Bõyidan kesish", "Enidan kesish", "Optimal kesish", "Kromkalar:", "1-tur:", "2-tur:",
		"", "Boshlang'ich nuqtasi:", "Detallar soni:", "Detallar yuzasi:", "m²", "ft²", "m", "ft",
		"mm", "Millimetrlar", "O'n dyuymlar", "Kesirli dyuymlar", 
		"Привет! \nЕсли приложение Вам понравилось\n- поддержите разработчика -\nустановите SketchCut PRO.", "Если Вы можете помочь перевести приложение на другие языки, пожалуйста, напишите мне:\n<color=blue> translations@mail.example </color>", "Большое Спасибо всем, кто помог сделать это приложение!\nСпасибо всем, кто оставляет отзывы, кто делится идеями как сделать приложение лучше!\nСпасибо всем!",
		"O'lchovlar aylanadi", "1 mm ga qadar aniqlik.", "", "", "", "", "", "Qog'oz o'lchamlari nol bo'lmasligi mumkin!", "", 
		"Smartphone", "Tablet / PC / Mac", "Davlat", "Siz tanlaganingiz uchun tashakkur! Umid qilamanki bu dastur sizning ishingizda yordam beradi!", "Q", "* Q - Qo'shimcha ishlov berish. Masalan, ushbu qismlarni ushlab turish kerak bo'lsa, ushbu markerdan foydalaning.", "Trim", "Qo'shish", "Qoling",
		"Tartibga rejimi", "Ko'rish rejimi", "Qator qo'shish", "Qator o'chirish", "Bo'sh hujayralar mavjud!", "Ma'lumotlar bir varaqdan ko'proq!", "O'lchamlarni o'qish xato!", "Juda katta qismlar hajmi!", "Hajmi nolga teng bo'lmaydi!", "Burish",
		"Oluklar", "Hoshiya", "Chuqurlik", "Tur", "", "", "Listdagi detallar", 
		"Detallar", 
		"Bichim xaritasi", "", "Chiqib ketish natijalari", "", "Listlar soni:", "Listning yuzasi:", "Listlarning yuzasi:", "Amaldagi qoldiqlar soni", "Amaldagi qoldiqlar yuzasi:", "Kesimlar uzunligi:", "Detallar soni:", "Detallar yuzasi:",
		"Qoldiqlar yuzasi:", "Chiqindilar yuzasi:", "Kromka uzunligi", "Oluklar uzunligi", 
		"Fayllarni olish uchun iTunes dan foydalaning", "Sozlamalar o'zgartirildi", "Detallar o'zgartirildi", "Qoldiqlar o'zgartirildi", "Detallar O'rnatilmagan", "", "Detallar O'rnatilmagan", ""};
		
	/// <summary>
	/// Ukrainian table. Index 0 is "Українська мова". It follows the Russian table slot by slot,
	/// for example "Новий проект" at 1 and "Обрізки" at 34. Index 92, "Розміри будуть конвертовані
	/// в ", ends in a space that the RUS entry at 92 lacks. Any text concatenated after it
	/// therefore gets a space here but not in RUS. The marker at 105 is "ДО", explained at 106 as
	/// "додаткова обробка". The folder names at 56 to 58 are translated rather than left in
	/// English.
	/// </summary>
	public static string[] UKR = new string[] {"Українська мова", "Новий проект", "Папки", "Пристрої", "Зберегти проект як...", "Відкрити проект", 
		"Видалення", "Видалити?", "Видалити", "Відміна", "ОК", "Так", "Ні", "Увага!", "Папка вже існує", "Файл", "Файл вже існує! \n Перезаписати файл?", "Перезаписати файл?", "Помилка",
		"Помилка видалення файлу ", "Помилка видалення папки ", "Створити", "Нова папка", "Введіть ім'я папки:", "Відкрити", "Змінити", "Старт",
		"Закрити", "Далі", "Функція доступна в повній версії", "Меню", "Зберегти", "Параметри", "Деталі", "Обрізки", "Кромки", "Результати", "Редактор", "Різка", "Поворот екрану",
		"Довжина", "Ширина", "Листи", "Кіл-ть", "Назва", "Відправити", "Експорт в PDF", "Мова", "Одиниці вимірювання", "Допомога", "Від розробника", "Вихід", "Вибір пристрою", "Розкроїти",
		"", "Папки:", "Робочий стіл", "Документи", "Завантаження", "Пристрої", "Замовлення:", "Матеріал:", "Товщина:", "Дата:", "Дата готовності:", "Інформація:",
		"Розмір листа", "Ширина різу:", "Відступ від краю листа:", "Обрізки різати в першу чергу", "Метод розкрою:", "По довжині", "По ширині", "Оптимально", "Кромки", "Тип 1:", "Тип 2:",
		"", "Початкова точка:", "Кількість деталей:", "Площа деталей:", "м.кв.", "фт.кв.", "м.", "фт.",
		"мм", "Міліметри", "Десяткові дюйми", "Дробові дюйми", "Привіт! \nЯкщо додаток Вам сподобався\n- підтримайте розробника -\nвстановіть SketchCut PRO.", "Якщо Ви можете допомогти перекласти додаток на інші мови, будь ласка напишіть мені:\n<color=blue> translations@mail.example </color>", "елике Дякую всім, хто допоміг створити цей додаток!\nДякую всім, хто залишає відгуки та ділиться ідеями як зробити додаток кращим!\nДякую всім!",
		"Розміри будуть конвертовані в ", "Точність до 1мм.", "", "", "", "", "", "Розміри листа не можуть дорівнювати нулю!", "", 
		"Смартфон", "Планшет / PC / Mac", "Країна", "Дякую за Ваш вибір! \nСподіваюсь цей додаток допоможе Вам у роботі!", "ДО", "* ДО - додаткова обробка. Використовуйте цей маркер, якщо ці деталі, наприклад, треба відкласти.", "Обрізка", "Додати", "Обрізок", 
		"Режим редагування", "Режим перегляду", "Додати рядок", "Видалити рядок", "Є пусті комірки!", "Розміри деталей більші ніж розмір листа!", "Помилка зчитування розмірів!", "Надто великий розмір!", "Розмір не може дорівнювати нулю!", "Поворот",
		"Пази", "Відступ", "Глибина", "Тип", "", "", "Деталі на листі", 
		"Список деталей", 
		"Карти розкрою", "", "Результати розкрою", "", "Кількість листів", "Площа листа", "Площа листів", "Кіл-ть обрізків, що використовуються", "Площа залишків, що використовуються", "Довжина різів", "Кількість деталей", "Площа деталей",
		"Площа нових обрізків", "Площа відходів", "Довжина кромки", "Довжина пазів", 
		"Використовуйте iTunes для доступу до ваших файлів", "Змінені Параметри розкрою", "Змінений Список деталей", "Змінений Список обрізків", "Є не розміщені деталі", "", "Не розміщені деталі", ""};
		
	/// <summary>
	/// Armenian table. Index 0 is "հայոց լեզու". Index 92, "Չափսերը կկոնվերտացվեն ", ends with a
	/// trailing space, as in the Ukrainian table. Index 105 is a whole word, "Մինչև", and index 106
	/// repeats it in lower case after "* ", so the short marker here is not an abbreviation.
	/// Several labels from 64 to 78 end with the Armenian "՝" instead of a colon. It is an ordinary
	/// character in the string and needs no escaping. Entries 94 to 98, 100, 124, 125, 129, 131,
	/// 149 and 151 are empty and only keep the layout aligned.
	/// </summary>
	public static string[] ARM = new string[] {"հայոց լեզու", "Նոր նախագիծ", "Թղթապանակներ", "Սարքեր", "Պահել նախագիծը որպես...", "Բացել նախագիծ",
		"Հեռացում", "Հեռացնե՞լ", "Հեռացնել", "Կասեցնել", "Լավ", "Այո", "Ոչ", "Ուշադրությու՛ն", "Թղթապանակն արդեն գոյություն ունի", "Ֆայլ", "Ֆայլն արդեն առկա է \n թարմացնե՞լ այն:", "Վերագրանցե՞լ ֆայլը", "Սխալ",
		"Ֆայլի հեռացման սխալ ", "Թղթապանակի հեռացման սխալ ", "Ստեղծել", "Նոր թղթապանակ", "Մուտքագրեք թղթապանակի անվանումը", "Բացել", "Փոփոխել", "Սկսել",
		"Փակել", "Հաջորդ", "Այս գործառույթը հասանելի է ամբողջական տարբերակում", "Մենյու", "Պահել", "Պարամետրեր", "Դետալներ", "Կտրվածքներ", "Եզրեր", "Արդյունքներ", "Խմբագրիչ", "Կտրում", "Էկրանի պտտում",
		"Երկարություն", "Լայնություն", "Սալիկներ", "Քանակ", "Անվանում", "Ուղարկել", "Արտահանել PDF", "Լեզու", "Չափի միավորներ", "Օգնություն", "Ծրագրավորողից", "Ելք", "Սարքի ընտրություն", "Ձևել",
		"", "Թղթապանակներ", "Աշխատասեղան", "Փաստաթղթեր", "Ներբեռնումներ", "Սարքեր", "Պատվեր", "Նյութ", "Հաստություն", "Ամսաթիվ", "Պատրաստման ամսաթիվ՝", "Տեղեկություններ՝",
		"Սալիկի չափսեր՝", "Կտրման լայնություն՝", "Սալիկի եզրից լուսանցք՝", "Առաջինը կտրել կտորները", "Ձևման մեթոդ՝", "Ըստ երկարության", "Ըստ լայնության", "Օպտիալ", "Եզրային ժապավեններ", "Տեսակ 1՝", "Տեսակ 2՝",
		"", "Սկզբնական կետ՝", "Դետալների քնակը՝", "Դետալների մակերեսը՝", "մ.ք.", "ֆուտ ք.", "մ.", "ֆուտ",
		"մմ", "Միլիմետրեր", "Տասնորդական դույմեր", "Կոտորակային դույմեր", 
		"Ողջու՛յն \nԵթե հավելվածը Ձեզ դուր եկավ,\n- օգնե՛ք ծրագրավորողին, \nտեղադրեք SketchCut PRO.", "Եթե Դուք կարող եք օգնել՝ թարգմանել հավելվածն ուրիշ լեզուների, խնդրում եմ գրեք ինձ \n<color=blue> translations@mail.example </color>", "Շատ խնորհակալություն նրանց, ովքեր օգնեցին ստեղծել այս հավելվածը \nՇնորհակալություն բոլոր նրանց, ովքեր թողնում են հետադարձ կապ, ովքեր կիսվում են գազափարներով, որպեսզի հավելվածն էլ ավելի լավը դառնա:\nՇնորհակալություն բոլորին:",
		"Չափսերը կկոնվերտացվեն ", "Ճշգրտությունը՝ մինչև 1մմ", "", "", "", "", "", "Սալիկի չափսերը չեն կարող զրո լինել:", "", 
		"Սմաթրֆոն", "Պլանշետ / PC / Mac", "Երկիր", "Շնորհակալություն Ձեր ընտրության համար \nՀուսով ենք՝ այս հավելվածը կօգնի Ձեզ Ձեր աշխատանքում:", "Մինչև", "* մինչև - լրացուցիչ մշակում: Օգտագործեք այս մարկերը օրինակ եթե դետալները պետք է թողնել ավելի ուշ մշակման:", "Կտրում", "Ավելացնել", "Կտոր",
		"Խմբագրման ռեժիմ", "Դիտման ռեժիմ", "Ավելացնել տող", "Հեռացնել տողը", "Առկա են դատարկ բջիջներ:", "Դետալների չափսերը սալիկից մեծ են:", "Չափսերի ստուգման սխալ:", "Ախռելի չափ:", "Չափը չի կարող զրո լինել:", "Պտտում",
		"Փոսիկներ", "Լուսանցք", "Խորություն", "Տեսակ", "", "", "Սալիկի վրայի դետալները", 
		"Դետալների ցուցակ", 
		"Ձևման քարտեզը", "", "Ձևման արդյունքները", "", "Սալիկների քնակը", "Սալիկի մակերեսը", "Սալիկների մակերեսը", "Օգտագործվող կտորների քանակը", "Օգտագործվեղ մնացորդների մակերեսը", "Կտրման երկարությունը", "Դետալների քանակը", "Դետալների մակերեսը",
		"Նոր կտորների մակերեսը", "Թափոնի մակերես", "Եզրային ժապավենի երկարություն", "Փոսիկների երկարություն", 
		"Օգտագործեք iTunes ֆայլերը մուտք գործելու համար", "Փոփոխվել են ձևման պարամետրերը", "Դետալների ցուցակը փոփոխվել է", "Կտորների ցուցակը փոփոխվել է", "Առկա են չտեղավորված դետալներ", "", "Չտեղավորված դետալներ", ""};
}
