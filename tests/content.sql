-- Content for the tests, run through the SQL Server stand-in
INSERT INTO gk_news (news_title, news_content, news_datetime) VALUES ('Second news', 'Later words', '2026-02-01 09:00:00');
INSERT INTO gk_news (news_title, news_content, news_datetime) VALUES ('First news', 'Early words', '2026-01-01 09:00:00');
INSERT INTO gk_Users (User_Name, User_Password, User_Email, User_VerCode, User_Homepage, User_IsAdmin) VALUES ('alice', '5f4dcc3b5aa765d61d8327deb882cf99', 'alice@example.com', '0', 'javascript:alert(1)', 1);
INSERT INTO gk_Users (User_Name, User_Password, User_Email, User_VerCode, User_Homepage) VALUES ('bob', '5f4dcc3b5aa765d61d8327deb882cf99', 'bob@example.com', '0', 'http://bob.example.com/');
INSERT INTO gk_Users (User_Name, User_Password, User_Email, User_VerCode) VALUES ('carol', '5f4dcc3b5aa765d61d8327deb882cf99', 'carol@example.com', '0');
INSERT INTO gk_Users (User_Name, User_Password, User_Email, User_VerCode) VALUES ('dave', '5f4dcc3b5aa765d61d8327deb882cf99', 'dave@example.com', '0');
INSERT INTO gk_Article (article_title, article_overview, article_content, article_owner, article_datetime) VALUES ('Old article', 'Old overview', 'Line one' || char(13) || char(10) || 'Line two', 'alice', '2026-01-05 10:00:00');
INSERT INTO gk_Article (article_title, article_overview, article_content, article_owner, article_datetime) VALUES ('New article', 'New overview', 'Fresh', 'bob', '2026-03-05 10:00:00');
INSERT INTO gk_review (review_title, review_content, review_owner, review_datetime) VALUES ('Old review', 'Good' || char(13) || char(10) || 'Bad', 'alice', '2026-01-06 10:00:00');
INSERT INTO gk_review (review_title, review_content, review_owner, review_datetime) VALUES ('New review', 'Fine', 'bob', '2026-03-06 10:00:00');
