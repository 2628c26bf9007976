// Written by /Manage/SiteInfo.aspx from ../QQTemplate.html when the site settings are saved.
