// Language of the Gantt chart (dhtmlx-gantt has its locales built in); Gantt.aspx.cs picks this file by Session["lang"].
gantt.i18n.setLocale("de");
