create table cost_tj_set(id integer,nid integer,xmid integer,code text,mc text,nr text);
create table cost_zy_cjb(id integer,zykid text,cjid text,mc text,xhgg text,dw text,cjlb integer,dedj numeric,scdj numeric,nbdj numeric,sortid integer);
insert into cost_tj_set(id,nid,xmid,code,mc,nr) values(1,1,0,'dekmc','定额库',''),(2,2,0,'ver','版本','1.0'),(3,3,0,'newrq','建立日期','');
