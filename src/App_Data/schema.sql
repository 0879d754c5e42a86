-- The site's database (SQL Server); the stand-in in stubs/sqlserver creates a new database from it.
CREATE TABLE gk_Users (
	User_ID int IDENTITY(1,1) PRIMARY KEY,
	User_Name char(50) NOT NULL,
	User_Password char(50) NOT NULL,
	User_Email char(50) NOT NULL,
	User_VerCode char(50) NOT NULL,
	User_Homepage nvarchar(255) NULL,
	User_IsAdmin int NOT NULL DEFAULT 0
);

CREATE TABLE gk_news (
	news_title nvarchar(255) NOT NULL,
	news_content ntext NOT NULL,
	news_datetime datetime NOT NULL
);

CREATE TABLE gk_Article (
	article_id int IDENTITY(1,1) PRIMARY KEY,
	article_title nvarchar(255) NOT NULL,
	article_overview nvarchar(1000) NOT NULL,
	article_content ntext NOT NULL,
	article_owner char(50) NOT NULL,
	article_datetime datetime NOT NULL
);

CREATE TABLE gk_review (
	review_id int IDENTITY(1,1) PRIMARY KEY,
	review_title nvarchar(255) NOT NULL,
	review_content ntext NOT NULL,
	review_owner char(50) NOT NULL,
	review_datetime datetime NOT NULL
);
